// Stand-in for the MySql.Data.MySqlClient types that the installer calls, handing on to the
// MySqlConnector package. The database server here is MariaDB from Debian.
using System;

namespace MySql.Data.MySqlClient
{
  /// <summary>
  /// An error returned by the server or met while connecting; Number is the server's error code.
  /// </summary>
  public class MySqlException : Exception
  {
    public MySqlException(string message, int number, Exception inner) : base(message, inner)
    {
      Number = number;
    }

    public int Number { get; }

    internal static T Wrap<T>(Func<T> call)
    {
      try
      {
        return call();
      }
      catch (MySqlConnector.MySqlException ex)
      {
        throw new MySqlException(ex.Message, ex.Number, ex);
      }
    }
  }

  public sealed class MySqlConnectionStringBuilder
  {
    private readonly MySqlConnector.MySqlConnectionStringBuilder _builder = new MySqlConnector.MySqlConnectionStringBuilder();

    public string Server { get => _builder.Server; set => _builder.Server = value; }

    public uint Port { get => _builder.Port; set => _builder.Port = value; }

    public string UserID { get => _builder.UserID; set => _builder.UserID = value; }

    public string Password { get => _builder.Password; set => _builder.Password = value; }

    public bool Pooling { get => _builder.Pooling; set => _builder.Pooling = value; }

    public uint DefaultCommandTimeout { get => _builder.DefaultCommandTimeout; set => _builder.DefaultCommandTimeout = value; }

    public uint ConnectionTimeout { get => _builder.ConnectionTimeout; set => _builder.ConnectionTimeout = value; }

    /// <summary>
    /// This property is read-only here. In MySql.Data's builder, ConnectionString can also be set,
    /// which parses an existing string into the separate properties.
    /// </summary>
    public string ConnectionString => _builder.ConnectionString;
  }

  public sealed class MySqlConnection : IDisposable
  {
    internal readonly MySqlConnector.MySqlConnection Connection;

    public MySqlConnection(string connectionString)
    {
      Connection = new MySqlConnector.MySqlConnection(connectionString);
    }

    public void Open() => MySqlException.Wrap(() => { Connection.Open(); return true; });

    public void Close() => Connection.Close();

    public void Dispose() => Connection.Dispose();
  }

  public sealed class MySqlCommand : IDisposable
  {
    private readonly MySqlConnector.MySqlCommand _command;

    public MySqlCommand(string commandText, MySqlConnection connection)
    {
      _command = new MySqlConnector.MySqlCommand(commandText, connection.Connection);
    }

    public object ExecuteScalar() => MySqlException.Wrap(() => _command.ExecuteScalar());

    public void Dispose() => _command.Dispose();
  }
}
