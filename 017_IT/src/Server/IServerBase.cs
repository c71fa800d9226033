/*
 * Declares the session-based WCF contract that service interfaces inherit: login, connection test,
 * logout and a session-ending Unload, plus events and the user name and client IP. LoginResult
 * holds the codes Login returns.
 */
#region Using Directive

using System;
using System.ServiceModel;
using System.ComponentModel;
using IT.Logger;

#endregion

namespace IT.Server 
{
	/// <summary>
	/// Общий интерфейс доступа к сервису
	/// </summary>
	[ServiceContract(SessionMode = SessionMode.Required)]
	internal interface IServerBase : IDisposable, ILogger
	{
		/// <summary>
		/// These events and properties carry no OperationContract, so WCF does not expose them to
		/// clients.
		/// </summary>
		event EventHandler<EventArgs<string>> ServiceCreate;
		event EventHandler<EventArgs<string>> ServiceDispose;
		event EventHandler<EventArgs<string>> UserLogin;

		string UserName { get; }
		string ClientIP { get;}
		#region ---- operation ----
		[OperationContract()]
		LoginResult Login(string login, string password, Version clientVersion);
		[OperationContract()]
		void TestConnection();
		[OperationContract()]
		void Logout();
		#endregion

		#region ---- Inicializations ----
		/// <summary>
		/// IsInitiating=false means Unload cannot open a session, and IsTerminating=true closes the
		/// session after it runs.
		/// </summary>
		[OperationContract(IsInitiating=false, IsTerminating=true)]
		void Unload();
		#endregion
	}

	/// <summary>
	/// Результат регистрации
	/// </summary>
	enum LoginResult : int
	{
		/// <summary>
		/// Each value has a fixed number and a Description text for display.
		/// </summary>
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
		BadLoginOrPassword = 5
	}
}
