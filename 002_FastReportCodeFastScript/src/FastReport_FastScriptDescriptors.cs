/*
 * Compiles report script text with the FastScript C# engine and lets report expressions call
 * methods of the compiled class. FastScriptCodeProvider creates one FastScriptAssemblyDescriptor
 * per script text and passes itself in, so its include and exclude lists reach the engine's type
 * provider at compile time. Compile runs InternalCompile only when NeedCompile is set.
 * InternalCompile may append stub classes, raises the OnScriptCompile hook, compiles, and turns
 * engine diagnostics into a CompilerException; if there are none, it instantiates the type named
 * ReportScript. Expression descriptors built by the base class then call methods on that instance,
 * and InitField writes values into its fields by name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using FastReport.Utils;
using FastScript;
using FastScript.CSharp;
using FastScript.Runtime.Types;

namespace FastReport.Code.FastScript
{
    internal class FastScriptAssemblyDescriptor: AssemblyDescriptor
    {
        #region Private Fields

        /// <summary>
        /// Provider that created this descriptor; only its three assembly and namespace lists are
        /// read, and only in InternalCompile.
        /// </summary>
        private FastScriptCodeProvider _codeProvider;

        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// The compiled ReportScript type. It is null before the first successful compile and is
        /// reset to null when compilation reports errors.
        /// </summary>
        public ScriptTypeInfo ReportScriptType { get; private set; }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Called by the base class to build a descriptor for one script method. Each one keeps a
        /// reference back to this descriptor so it can find the method on ReportScriptType when it
        /// is invoked.
        /// </summary>
        protected override ExpressionDescriptor CreateExpressionDescriptor(string methodName)
        {
            return new FastScriptExpressionDescriptor(this, methodName);
        }
        
        /// <summary>
        /// Sets the script field called name on Instance through the compiled type, so it needs a
        /// successful compile first; before that ReportScriptType is null and this line throws.
        /// </summary>
        protected override void InitField(string name, object c)
        {
            ReportScriptType.GetField(name).SetValue(Instance, c);
        }

        public override void Compile()
        {
            // When the base reports that no recompile is needed, the existing ReportScriptType and
            // Instance stay in place.
            if (NeedCompile)
            {
                InternalCompile();
            }
        }
        /// <summary>
        /// Compilation is synchronous and the token is ignored. Exceptions from Compile surface
        /// directly from this call rather than through the returned task.
        /// </summary>
        public override System.Threading.Tasks.Task CompileAsync(System.Threading.CancellationToken token = default)
        {
            Compile();
            return System.Threading.Tasks.Task.CompletedTask;
        }

        private void InternalCompile()
        {
            // Add a stub that denies the use of .NET standard classes for security
            if (Config.WebMode && Config.EnableScriptSecurity && Config.ScriptSecurityProps.AddStubClasses)
                AddStubClasses();
            
            // Stubs are appended before the text is captured, so the event handler and the
            // compiler both see the script with its stubs.
            string scriptText = ScriptText.ToString();
            
            // handle the OnScriptCompile event
            Config.OnScriptCompile(new ScriptSecurityEventArgs(Report, scriptText, Report.ReferencedAssemblies));

            // compile code
            var fastScript = new CSharpScript();
            // The provider's arrays are read again on each compile, so changes made to the
            // provider after this descriptor was created still apply.
            fastScript.TypeProvider.IncludeAssemblies = _codeProvider.IncludeAssemblies;
            fastScript.TypeProvider.ExcludeAssemblies = _codeProvider.ExcludeAssemblies;
            fastScript.TypeProvider.ExcludeNamespaces = _codeProvider.ExcludeNamespaces;
            fastScript.Compile(scriptText);

            // handle compile errors
            CompilerException compileError = HandleCompileErrors(fastScript.Diagnostic);
            // The previous type and instance are cleared before throwing. Expression descriptors
            // then return null instead of running a script from an earlier compile.
            if (compileError != null)
            {
                ReportScriptType = null;
                Instance = null;
                throw compileError;
            }

            // create the report script instance
            ReportScriptType = fastScript.Types["ReportScript"] as ScriptTypeInfo;
            // Creates the script object from the type registered as ReportScript and hands it to
            // the base class through InitInstance.
            InitInstance(ReportScriptType.CreateInstance());
        }
        
        /// <summary>
        /// Turns each engine error into a CompilerException.Info entry plus one line of the
        /// combined message. Returns null when the diagnostic has no errors, which is how
        /// InternalCompile tells success from failure.
        /// </summary>
        private CompilerException HandleCompileErrors(Diagnostic diagnostic)
        {
            List<CompilerException.Info> errorList = new List<CompilerException.Info>();
            string message = "";
            foreach (Diagnostic.Info error in diagnostic.Errors)
            {
                // GetScriptLine maps a line of the compiled text to a line of the user's script. A
                // result of -1 means no script line matches, and the error is then reported under
                // the object name that GetErrorObjectName finds for that compiled line, with line
                // and column 0.
                int errorLine = GetScriptLine(error.Line);
                if (errorLine == -1)
                {
                    string objectName = GetErrorObjectName(error.Line);
                    string str = $"({objectName}): {Res.Get("Messages,Error")} {error.Code}: {error.Message}";
                    errorList.Add(new CompilerException.Info(0, 0, objectName, str));
                    // The object name goes in front of the message text, and each error ends with
                    // CRLF so the message lists one error per line.
                    message += $"{str}\r\n";
                }
                else
                {
                    string str = $"{Res.Get("Messages,Error")} {error.Code}: {error.Message}";
                    errorList.Add(new CompilerException.Info(errorLine, error.Column, null, str));
                    message += $"({errorLine},{error.Column}): {str}\r\n";
                }
            }

            if (errorList.Count > 0)
                return new CompilerException(message, errorList.ToArray());
            return null;
        }
        #endregion Public Methods

        #region Constructors

        public FastScriptAssemblyDescriptor(FastScriptCodeProvider codeProvider, FastReport.Report report, string scriptText):
            base(report, scriptText)
        {
            // Only the provider itself is stored, not copies of its lists, so InternalCompile sees
            // the current values.
            _codeProvider = codeProvider;
        }
        #endregion Constructors
        
        #region internal Methods

        /// <summary>
        /// Appends to ScriptText itself rather than to a copy, so the stubs stay in the
        /// descriptor's script text. Every type added is an empty internal static class with no
        /// members, placed in the System, IO, Diagnostics, Reflection, timer, threading, networking
        /// and HTTP namespaces, and in FastReport.Utils under the name Config.
        /// </summary>
        internal void AddStubClasses()
        {
            // Denied classes
            ScriptText.Append("\r\nnamespace System\r\n{\r\ninternal static class Activator {}\r\ninternal static class AppContext {}\r\ninternal static class AppDomain {}\r\ninternal static class Environment {}\r\n}\r\n\r\n" +
                "namespace System.IO\r\n{\r\ninternal static class Directory {}\r\ninternal static class DirectoryInfo {}\r\ninternal static class DriveInfo {}\r\ninternal static class File {}\r\ninternal static class FileInfo {}\r\ninternal static class FileStream {}\r\ninternal static class FileSystemInfo {}\r\ninternal static class Path {}\r\ninternal static class StreamReader {}\r\n}\r\n\r\n" +
                "namespace System.Diagnostics\r\n{\r\ninternal static class FileVersionInfo {}\r\ninternal static class Process {}\r\ninternal static class ProcessModule {}\r\ninternal static class ProcessStartInfo {}\r\ninternal static class ProcessThread {}\r\ninternal static class ProcessThreadCollection {}\r\ninternal static class StackFrame {}\r\n}\r\n\r\n" +
                "namespace System.Reflection\r\n{\r\ninternal static class Assembly {}\r\ninternal static class AssemblyExtensions {}\r\ninternal static class Binder {}\r\ninternal static class ConstructorInfo {}\r\ninternal static class EventInfo {}\r\ninternal static class FieldInfo {}\r\ninternal static class LocalVariableInfo {}\r\ninternal static class MemberInfo {}\r\ninternal static class MethodBase {}\r\ninternal static class MethodInfo {}\r\ninternal static class Module {}\r\ninternal static class ParameterInfo {}\r\ninternal static class PropertyInfo {}\r\ninternal static class ReflectionContext {}\r\ninternal static class TypeInfo {}\r\n}\r\n\r\n" +
                "namespace System.Timers\r\n{\r\ninternal static class Timer {}\r\n}\r\n\r\n" +
                "namespace System.Windows.Forms\r\n{\r\ninternal static class Timer {}\r\n}\r\n\r\n" +
                "namespace System.Threading\r\n{\r\ninternal static class AsyncLocal {}\r\ninternal static class Barrier {}\r\ninternal static class Interlocked {}\r\ninternal static class Monitor {}\r\ninternal static class Mutex {}\r\ninternal static class Overlapped {}\r\ninternal static class Semaphore {}\r\ninternal static class SemaphoreSlim {}\r\ninternal static class SynchronizationContext {}\r\ninternal static class Thread {}\r\ninternal static class ThreadPool {}\r\ninternal static class Timer {}\r\ninternal static class Volatile {}\r\n}\r\n\r\n" +
                "namespace System.Threading.Tasks\r\n{\r\ninternal static class ConcurrentExclusiveSchedulerPair {}\r\ninternal static class Parallel {}\r\ninternal static class Task {}\r\ninternal static class TaskFactory {}\r\ninternal static class TaskScheduler {}\r\n}\r\n\r\n" +
                "namespace System.Net\r\n{\r\ninternal static class AuthenticationManager {}\r\ninternal static class Authorization {}\r\ninternal static class Cookie {}\r\ninternal static class Dns {}\r\ninternal static class DnsEndPoint {}\r\ninternal static class EndPoint {}\r\ninternal static class FileWebRequest {}\r\ninternal static class FileWebResponse {}\r\ninternal static class FtpWebRequest {}\r\ninternal static class FtpWebResponse {}\r\ninternal static class HttpListener {}\r\ninternal static class HttpListenerContext {}\r\ninternal static class HttpListenerRequest {}\r\ninternal static class HttpListenerResponse {}\r\ninternal static class HttpWebRequest {}\r\ninternal static class HttpWebResponse {}\r\ninternal static class IPAddress {}\r\ninternal static class NetworkCredential {}\r\ninternal static class ServicePoint {}\r\ninternal static class ServicePointManager {}\r\ninternal static class TransportContext {}\r\ninternal static class WebClient {}\r\ninternal static class WebProxy {}\r\ninternal static class WebRequest {}\r\ninternal static class WebResponse {}\r\ninternal static class Uri {}\r\n}\r\n\r\n" +
                "namespace System.Net.Http\r\n{\r\ninternal static class ByteArrayContent {}\r\ninternal static class FormUrlEncodedContent {}\r\ninternal static class HttpClient {}\r\ninternal static class HttpContent {}\r\ninternal static class HttpMethod {}\r\ninternal static class HttpRequestMessage {}\r\ninternal static class HttpResponseMessage {}\r\ninternal static class MultipartContent {}\r\ninternal static class MultipartFormDataContent {}\r\ninternal static class ReadOnlyMemoryContent {}\r\ninternal static class StreamContent {}\r\ninternal static class StringContent {}\r\n}\r\n\r\n" +
                "namespace System.Web.UI\r\n{\r\ninternal static class Timer {}\r\n}\r\n\r\n" +
                "namespace FastReport.Utils\r\n{\r\ninternal static class Config {}\r\n}\r\n");
        }
        #endregion
    }

    /// <summary>
    /// Represents the FastScript code provider.
    /// </summary>
    public class FastScriptCodeProvider: CodeProvider
    {
        /// <summary>
        /// Lists the assemblies that need to be included in compilation.
        /// </summary>
        public string[] IncludeAssemblies { get; set; }

        /// <summary>
        /// Lists the assemblies that need to be excluded from compilation.
        /// </summary>
        public string[] ExcludeAssemblies { get; set; }

        /// <summary>
        /// Lists the namespaces that need to be excluded from compilation.
        /// </summary>
        public string[] ExcludeNamespaces { get; set; }


        #region Public Methods

        /// <inheritdoc/>
        public override AssemblyDescriptor CreateAssemblyDescriptor(string scriptText)
        {
            // Each call makes a new descriptor bound to this provider and its Report.
            return new FastScriptAssemblyDescriptor(this, Report, scriptText);
        }
        #endregion Public Methods

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FastScriptCodeProvider"/> class.
        /// </summary>
        /// <param name="report">A <b>FastReport.Report</b> object.</param>
        public FastScriptCodeProvider(FastReport.Report report)
            : base(report)
        {
        }
        #endregion Constructors
    }
}
