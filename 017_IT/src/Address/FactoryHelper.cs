/*
 * Gives a single shared helper. It forwards progress messages to StatusChanged subscribers and
 * builds address data adapters, whose service client takes its endpoint from the AddressServerUri
 * app setting or from a built-in default when the setting is absent.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading;
using IT.Address.Common;
using IT.Server;

namespace IT.Address
{
    /// <summary>
    /// Базовые низкоуровневые методы для работы с ФИАСОм и НАВЕРом
    /// </summary>
    internal class FactoryHelper
    {
        private static FactoryHelper _Def;
        private EventHandler<EventArgs<int, string>> _StatusChanged;

        public static FactoryHelper Def
        {
            // The instance is created on first access and reused after that.
            get { return _Def ?? (_Def = new FactoryHelper()); }
        }

        /// <summary>
        /// Handlers are kept in _StatusChanged so that OnStateChanged can call them directly.
        /// </summary>
        public event EventHandler<EventArgs<int, string>> StatusChanged
        {
            add
            {
                var invocationList = (EventHandler<EventArgs<int, string>>)System.Delegate.Combine(_StatusChanged, value);
                _StatusChanged = invocationList;
            }
            remove
            {
                var invocationList = (EventHandler<EventArgs<int, string>>)System.Delegate.Remove(_StatusChanged, value);
                _StatusChanged = invocationList;
            }
        }

        public void OnStateChanged(int percent, string text = null, object sender = null) 
        {
            // Yields the rest of the thread's time slice before notifying. The sender defaults to
            // the helper itself. AreaManager sends -1 with a message to start and 0 to finish.
            Thread.Sleep(0);
            if (_StatusChanged != null)
                _StatusChanged(sender ?? this, new EventArgs<int, string>(percent, text));
        }

        public IAddressDataAdapter Create_DA(string login, string paswword)
        {
            // The login is upper-cased, and a single endpoint is passed.
            var client = new ItClientBase<IAddrService>(login.ToUpper(), "PASSWORD_PLACEHOLDER", new string[] { System.Configuration.ConfigurationManager.AppSettings["AddressServerUri"] ?? "net.tcp://address-server.example:9000/Address" });
            return new DataAdapterRadius(client);
        }

        private System.Threading.Thread staThread = System.Threading.Thread.CurrentThread;
        private readonly System.Threading.EventWaitHandle m_signal = new System.Threading.EventWaitHandle(false, System.Threading.EventResetMode.AutoReset);
    }
}
