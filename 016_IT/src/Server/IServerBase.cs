/*
 * Defines a WCF service contract with sessions that also exposes logging and disposal. Login,
 * Logout and Unload are non-initiating, so a client must first call TestConnection to open the
 * session, and Unload then closes it.
 */
using System;
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using IT;
using IT.Data;

namespace IT.Server
{
    /// <summary>
    /// Result codes of Login; Description supplies the display text, in Russian except for Ok.
    /// </summary>
    public enum LoginResult
    {
        [Description("Ok")]
        Ok = 0,
        [Description("Ошибка подключения к БД")]
        BadConnectToDB = 1,
        [Description("Несоответствие версии")]
        BadVersion = 2,
        [Description("Нет данных о версии")]
        NotVersion = 3,
        [Description("Нет прав на запуск программы")]
        NotUserGrant = 4,
        [Description("Ошибка при авторизации")]
        BadLoginOrPassword = 5,
    }

    [ServiceContract()]
    public interface IServerBase : IDisposable, ILogger
    {
        event EventHandler<EventArgs<string>> ServiceCreate;
        event EventHandler<EventArgs<string>> ServiceDispose;
        event EventHandler<EventArgs<string>> UserLogin;
        string UserName { get; }
        string ClientIP { get; }

        [OperationContract(IsInitiating = false)]
        LoginResult Login( string login, string password, Version clientVersion );
        /// <summary> Проверка соединения </summary>
        [OperationContract()]
        void TestConnection();
        [OperationContract(IsInitiating = false)]
        void Logout();
        /// <summary>
        /// IsTerminating closes the session after this call returns, so any later call needs a new
        /// session.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = true)]
        void Unload();
    }
}
