/*
 * Exposes process-wide facts about the running application: the host name and its first IPv4
 * address, the entry assembly's folder, path, product name, title and version, a caption built
 * from these, and a registry check for whether the product version has changed since the last run.
 * The assembly-derived values come from extension methods that all route through UsingAssembly,
 * which turns a null assembly or any exception into a logged default. Several properties memoize
 * their results through GetCache, keyed per managed thread. The version check reads the stored
 * version and then overwrites it, so its answer changes after the first call.
 */
namespace IT
{
    using System;
    using System.Net;
    using Microsoft.Win32;
    using System.Diagnostics;
    using System.Reflection;
    using System.Collections;
    using System.Security;
    using System.Security.Permissions;
    using System.Net.Sockets;

    internal static class Ap
    {
        /// <summary>
        /// Prefix used in this class's log messages.
        /// </summary>
        private const string this_ = "Ap";

        /// <value>The app folder.</value>
        public static string AppFolder
        {
            get
            {
                return AppDomain.CurrentDomain.BaseDirectory;
            }
        }

        public static Assembly CurAssembly
        {
            get
            {
                // Null when the process was started from unmanaged code, in which case the helpers
                // that receive it return null through UsingAssembly.
                return Assembly.GetEntryAssembly();
            }
        }

        /// <summary>
        /// Serializes computing and storing a missing cache entry.
        /// </summary>
        private static object lockCache = new object();
        /// <summary>
        /// Cache of computed property values, keyed by name plus managed thread id; a stored null
        /// counts as a hit, since Hashtable keeps null values.
        /// </summary>
        private static Hashtable _cache = new Hashtable();
        private static string _HostName;
        public static string HostName
        {
            get
            {
                // Resolved on first use and kept afterwards.
                return _HostName ?? (_HostName = Dns.GetHostName());
            }
        }

        private static IPAddress _IPAddress;
        public static IPAddress IPAddress
        {
            get
            {
                if ( _IPAddress == null )
                {
                    // Takes the first IPv4 entry in the order DNS lists them; IPv6 addresses are
                    // skipped.
                    foreach ( var item in Dns.GetHostEntry( HostName ).AddressList )
                    {
                        if ( item.AddressFamily == AddressFamily.InterNetwork )
                        {
                            return _IPAddress = item;
                        }
                    }
                    // Only a found IPv4 address is cached, so when the host has none the next call
                    // repeats the DNS lookup.
                    return IPAddress.None;
                }
                return _IPAddress;

            }
        }

        /// <summary>
        /// Returns the value stored for key on the current thread, or runs getValue with param and
        /// then stores and returns its result. Because CreateKey appends the thread id, each thread
        /// computes its own copy: thread 5 asking for ProductName uses the key "ProductName 5", and
        /// thread 7 computes the value again under "ProductName 7". An exception from getValue
        /// leaves nothing stored, so the next call tries again.
        /// </summary>
        private static T GetCache<T>(string key, Func<object, T> getValue, object param = null) where T : class
        {
            var cKey = CreateKey( key );
            if ( _cache.ContainsKey( cKey ) ) return (T)_cache[cKey];
            lock ( lockCache )
            {
                var result = getValue.Invoke( param );
                _cache[cKey] = result;
                return result;
            }
        }

        private static string CreateKey(string key)
        {
            return string.Format( "{0} {1}",key, System.Threading.Thread.CurrentThread.ManagedThreadId);
        }

        /// <remarks>
        /// Возвращает название продукта из аттрибута или базовый додуль .exe файла.
        /// </remarks>
        /// <value> The name of the product. </value>
        public static string ProductName
        {
            get
            {
                return GetCache( "ProductName", o => GetProductName( CurAssembly ) );
            }
        }

        public static string TitleName
        {
            get
            {
                // When the entry assembly has no title attribute this caches null, and GetCaption
                // then falls back to ProductName.
                return GetCache( "TitleName", o => GetTitleAttribute( CurAssembly ) );
            }
        }


        /// <remarks>
        /// Информация о версии
        /// </remarks>
        /// <value>The file version info.</value>
        public static FileVersionInfo AppFileVersionInfo
        {
            get
            {
                return GetCache( "AppFileVersionInfo", o => GetAppFileVersionInfo( CurAssembly ) );
            }
        }

        public static string StrProductVersion
        {
            get
            {
                return GetCache( "StrProductVersion", o => GetStrProductVersion( CurAssembly ) );
            }
        }

        public static string ExecutablePath
        {
            get
            {
                return GetCache( "ExecutablePath", o =>
                    {
                        var codeBaseUri = GetExecutablePath( CurAssembly );
                        // For a local file, demands permission to discover the path before handing
                        // it out. A refused demand throws SecurityException out of the property,
                        // and because it escapes getValue nothing is cached.
                        if ( new Uri( codeBaseUri ).Scheme == Uri.UriSchemeFile )
                        {
                            var perm = new FileIOPermission( FileIOPermissionAccess.PathDiscovery, codeBaseUri );
                            perm.Demand();
                        }
                        return codeBaseUri;
                    } );
            }
        }

        public static string AppCaption
        {
            get
            {
                // Both arguments are null, so the caption comes entirely from the cached title or
                // product name and the version string.
                return GetCaption( null, null );
            }
        }

        public static Version ProductVersion
        {
            get
            {
                try
                {
                    return new Version( StrProductVersion );
                }
                catch ( Exception e )
                {
                    LocalLogger.Error( e, "Logger.ProductVersion_get()" );
                }
                return null;
            }
        }

        public static bool IsNewVersion
        {
            get
            {
                var vprg = ProductVersion;
                LocalLogger.Debug( "{0}.IsNewVersion({1})", this_, vprg );
                try
                {
                    var v = GetVersion( vprg );
                    return v != null && ( v < vprg );
                }
                catch ( Exception e )
                {
                    LocalLogger.Error( e, "{0}.IsNewVersion({1})", this_, vprg );
                }
                // Reached only if the try block throws; the error is logged and the version is
                // treated as new.
                return true;
            }
        }
        /// <summary>
        /// Reads the version last saved for ProductName under a fixed key in the current user's
        /// Software hive, then overwrites it with defVersion as a string. Because the read comes
        /// before the write, the result is the previous run's value. Null means there was no value,
        /// an empty value, or an error such as an unparsable string, which is logged.
        /// </summary>
        private static Version GetVersion(Version defVersion)
        {
            LocalLogger.Debug( "{0}.GetVersion({1})", this_, defVersion );
            try
            {
                RegistryKey regRoot = Registry.CurrentUser,
                    key = regRoot.CreateSubKey( @"Software\VelteDor\Versions" );
                var vStr = (string)key.GetValue( ProductName );
                key.SetValue( ProductName, defVersion, RegistryValueKind.String );
                if ( !string.IsNullOrEmpty( vStr ) )
                {
                    return new Version( vStr );
                }
            }
            catch ( Exception e )
            {
                LocalLogger.Error( e, "{0}.GetVersion({1})", this_, defVersion );
            }
            return null;
        }

        /// <summary>
        /// Возвращает аттрибут установленный для приложения..
        /// </summary>
        /// <typeparam name="TAttribute">Класс аттрибута.</typeparam>
        /// <param name="asm">Сборка.</param>
        public static TAttribute GetAssemblyAttribute<TAttribute>(this Assembly asm) where TAttribute : class
        {
            return UsingAssembly( asm, a =>
                {
                    // Returns the first matching attribute, or null when there is none; on an
                    // error, UsingAssembly also gives null.
                    var att = a.GetCustomAttributes( typeof( TAttribute ), false );
                    if ( att != null && att.Length > 0 )
                        return (TAttribute)att[0];
                    else return null;
                }, "GetAssemblyAttribute" );
        }
        /// <returns>FileVersionInfo</returns>
        public static FileVersionInfo GetAppFileVersionInfo(this Assembly asm)
        {
            return UsingAssembly( asm, a =>
                {
                    // Reads version resources from the file of the module that declares the entry
                    // point. The assert stops the permission stack walk at this frame for file
                    // reads and path discovery, and the finally revokes it whatever GetVersionInfo
                    // does. For an assembly without an entry point, EntryPoint is null, and the
                    // resulting exception is logged by UsingAssembly and yields null.
                    Type t = a.EntryPoint.ReflectedType;
                    if ( t != null )
                    {
                        var permission = new FileIOPermission( PermissionState.None );
                        permission.AllFiles = FileIOPermissionAccess.Read | FileIOPermissionAccess.PathDiscovery;
                        permission.Assert();
                        try
                        {
                            return FileVersionInfo.GetVersionInfo( t.Module.FullyQualifiedName );
                        }
                        finally
                        {
                            CodeAccessPermission.RevertAssert();
                        }
                    }
                    else
                        return FileVersionInfo.GetVersionInfo( GetExecutablePath( a ) );
                }, "GetAppFileVersionInfo" );
        }
        public static string GetInformationalVersionAttribute(this Assembly asm)
        {
            return UsingAssembly( asm, a =>
                {
                    var fva = GetAssemblyAttribute<AssemblyInformationalVersionAttribute>( a );
                    if ( fva != null )
                        return fva.InformationalVersion;
                    else
                    {
                        // Returns an empty string rather than null when the attribute is missing;
                        // GetStrProductVersion treats both the same way.
                        return "";
                    }
                }, "GetInformationalVersionAttribute" );
        }
        /// <summary>
        /// Путь к запускаемому анализу.
        /// </summary>
        public static string GetExecutablePath(this Assembly asm)
        {
            return UsingAssembly( asm, a =>
                {
                    // CodeBase is a URI, and a non-file location is returned unchanged. For a
                    // file, LocalPath omits whatever Uri parsed as a fragment, so the unescaped
                    // fragment is appended to keep a path containing '#' whole.
                    var uri = new Uri( a.CodeBase );
                    if ( !uri.IsFile )
                        return uri.ToString();
                    else
                        return uri.LocalPath + Uri.UnescapeDataString( uri.Fragment );
                }, "GetExecutablePath" );
        }
        /// <summary>
        /// Название продукта
        /// </summary>
        public static string GetProductAttribute(this Assembly asm)
        {
            return UsingAssembly( asm, a =>
                {
                    var fva = GetAssemblyAttribute<AssemblyProductAttribute>( a );
                    if ( fva != null )
                        return fva.Product;
                    else
                    {
                        return null;
                    }
                }, "GetProductAttribute" );
        }
        public static string GetTitleAttribute(this Assembly asm)
        {
            return UsingAssembly( asm, a =>
                {
                    // With no title attribute the .Title access throws; UsingAssembly logs that
                    // and returns null.
                    return GetAssemblyAttribute<AssemblyTitleAttribute>( a ).Title;
                }, "GetTitleAttribute" );
        }
        public static string GetProductName(this Assembly asm)
        {
            return UsingAssembly( asm, a =>
                {
                    // Fallback order: the AssemblyProduct attribute, then the trimmed ProductName
                    // from the file's version resources, then the last segment of the entry type's
                    // namespace, then that type's name.
                    var productName = GetProductAttribute( a );
                    if ( string.IsNullOrEmpty( productName ) )
                    {
                        productName = a.GetAppFileVersionInfo().ProductName;
                        if ( productName != null )
                            productName = productName.Trim();
                    }
                    if ( string.IsNullOrEmpty( productName ) )
                    {
                        Type type = a.EntryPoint.ReflectedType;
                        if ( type != null )
                        {
                            var ns = type.Namespace;
                            if ( !string.IsNullOrEmpty( ns ) )
                            {
                                // For example, namespace "A.B.Importer" gives "Importer"; a
                                // namespace without a dot, or one ending in a dot such as "A.", is
                                // used whole.
                                int p = ns.LastIndexOf( "." );
                                productName = p == -1 || p >= ns.Length - 1
                                    ? ns : ns.Substring( p + 1 );
                            }
                            else
                                productName = type.Name;
                        }
                    }
                    return productName;
                }, "GetProductName" );
        }
        public static string GetStrProductVersion(this Assembly asm)
        {
            return UsingAssembly( asm, a =>
                {
                    string strProductVersion = GetInformationalVersionAttribute( a );
                    if ( string.IsNullOrEmpty( strProductVersion ) )
                    {
                        strProductVersion = a.GetAppFileVersionInfo().ProductVersion;
                        if ( strProductVersion != null )
                            strProductVersion = strProductVersion.Trim();
                    }
                    if ( string.IsNullOrEmpty( strProductVersion ) )
                        strProductVersion = "1.0.0.0";
                    return strProductVersion;
                }, "GetStrProductVersion" );
        }

        private static string GetCaption(string captopn, string version)
        {
            try
            {
                if ( string.IsNullOrEmpty( captopn ) )
                    captopn = TitleName;
                if ( string.IsNullOrEmpty( captopn ) )
                    captopn = ProductName;
                if ( string.IsNullOrEmpty( version ) )
                    version = StrProductVersion;
            }
            catch ( Exception e )
            {
                LocalLogger.Error( e, "{0}.GetCaption()", this_ );
                throw;
            }

            return string.Format( "{0} v{1}", captopn, version );
        }

        /// <summary>
        /// Runs act on a non-null assembly. A null assembly, or any exception from act, yields
        /// default(T), and the exception is logged under methodName. Callers of the helpers built
        /// on it therefore receive null instead of an exception.
        /// </summary>
        private static T UsingAssembly<T>(Assembly a, Func<Assembly, T> act, string methodName = "UsingAssembly")
        {
            try
            {
                if ( a != null )
                    return act( a );
            }
            catch ( Exception e )
            {
                LocalLogger.Error( e, "{0}.{1}()", this_, methodName );
            }
            return default( T );
        }
    }
}
