/*
 * Pairs a provider type with a connection string, both held in public fields set by the
 * constructor.
 */
using System;

namespace App.Data.Connections
{
	internal class ConnectionInfo
	{
		public Type ProviderType;

		public string ConnectionString;

		public ConnectionInfo(Type type, string connectionString)
		{
			this.ProviderType = type;
			this.ConnectionString = connectionString;
		}
	}
}
