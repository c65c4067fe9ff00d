namespace MySql.Installer.Plugins.Router
{
  using System;
  using MySql.Utility.Classes.Logging;
  using System.ComponentModel;
  using System.IO;
  using System.Linq;
  using System.Xml.Serialization;
  using Core.Controllers;
  using System.Text.RegularExpressions;
  using Core.IniFile;
  using Core.Package;

  /// <summary>
  /// Settings for MySQL Router. Values come from an existing mysqlrouter.conf when one is present,
  /// and from LoadDefaults when it is not.
  /// </summary>
  [Serializable]
  public class RouterSettings : ControllerSettings
  {
    public const string CONFIGURATION_FILE_NAME = "mysqlrouter.conf";
    public const int DEFAULT_CLASSIC_RO_PORT = 6447;
    public const int DEFAULT_CLASSIC_RW_PORT = 6446;
    public const int DEFAULT_XPROTOCOL_RO_PORT = 6449;
    public const int DEFAULT_XPROTOCOL_RW_PORT = 6448;
    public const string MYSQL = "MySQL";

    private readonly Regex _clusterHostsRegex;

    /// <summary>
    /// Initializes a new instance of the <see cref="RouterSettings" /> class.
    /// </summary>
    /// <param name="package">The package to use.</param>
    public RouterSettings(Package package) : base(package)
    {
      string hostNamePattern = @"^(([a-zA-Z]|[a-zA-Z][a-zA-Z0-9-]*[a-zA-Z0-9]).)*([A-Za-z]|[A-Za-z][A-Za-z0-9-]*[A-Za-z0-9])$";
      string regexPattern = @"(?<values>(,?(?<mysql>mysql://)(?<address>(?<host>" + hostNamePattern.Substring(1, hostNamePattern.Length - 2) + @"):(?<port>\d{2,})))+)";

      _clusterHostsRegex = new Regex(regexPattern);
      
      // For example, this gives C:\ProgramData\MySQL\<product title>\mysqlrouter.conf on a default
      // Windows install.
      ConfigDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), MYSQL, Package.Product.Title);
      ConfigFile = Path.Combine(ConfigDirectory, CONFIGURATION_FILE_NAME);
    }

    /// <summary>
    /// Gets or sets the Cluster classic protocol read-Only port number.
    /// </summary>
    [DefaultValue(DEFAULT_CLASSIC_RO_PORT)]
    public uint ClassicRoPort { get; set; }
    
    /// <summary>
    /// Gets or sets the Cluster classic protocol read-Write port number.
    /// </summary>
    [DefaultValue(DEFAULT_CLASSIC_RW_PORT)]
    [ControllerSetting("The base TCP/IP port number from which Read/Write and Read-Only port numbers for Client/Server and X Protocol are determined consecutively.", "base_port")]
    public uint ClassicRwPort { get; set; }

    /// <summary>
    /// Gets the fully formatted directory where the MySQL Router configuration file is placed.
    /// </summary>
    public string ConfigDirectory { get; }

    /// <summary>
    /// Gets the fully qualified file path where the MySQL Router configuration file is placed.
    /// </summary>
    public string ConfigFile { get; }

    /// <summary>
    /// Gets or sets a value indicating whether the MySQL Router gets configured using the Cluster bootstrap feature.
    /// </summary>
    public bool ConfigureRouter { get; set; }

    /// <summary>
    /// Gets or sets the password to be used to connect to the Cluster.
    /// </summary>
    [XmlIgnore]
    [ControllerSetting("The password used to establish a connection to the InnoDB Cluster.", "cluster_admin_password,cluster_password,cluster_pwd", null, false, "CheckPassword")]
    public string Password { get; set; }

    /// <summary>
    /// Gets or sets the Cluster TCP/IP port.
    /// </summary>
    [DefaultValue(3306)]
    [ControllerSetting("The TCP/IP port number used to connect to the InnoDB Cluster.", "cluster_port")]
    public uint Port { get; set; }

    /// <summary>
    /// Gets or sets the Cluster host.
    /// </summary>
    [ControllerSetting("The host name or IP address of an InnoDB Cluster.", "cluster_host", null, false)]
    public string Uri { get; set; }

    /// <summary>
    /// Gets or sets the Cluster user name to be used to connect.
    /// </summary>
    [ControllerSetting("The user name used to establish a connection to the InnoDB Cluster.", "cluster_admin_user,cluster_user", null, false)]
    public string Username { get; set; }

    /// <summary>
    /// Gets or sets the Cluster X protocol read-only port number.
    /// </summary>
    [DefaultValue(DEFAULT_XPROTOCOL_RO_PORT)]
    public uint XProtocolRoPort { get; set; }

    /// <summary>
    /// Gets or sets the Cluster X protocol read-Write port number.
    /// </summary>
    [DefaultValue(DEFAULT_XPROTOCOL_RW_PORT)]
    public uint XProtocolRwPort { get; set; }

    /// <summary>
    /// Loads the default values.
    /// </summary>
    public void LoadDefaults()
    {
      Logger.LogInformation("Router Settings - Load Defaults - Setting initial configuration values");
      ConfigureRouter = false;
      Port = 3306;
      ClassicRoPort = DEFAULT_CLASSIC_RO_PORT;
      ClassicRwPort = DEFAULT_CLASSIC_RW_PORT;
      XProtocolRoPort = DEFAULT_XPROTOCOL_RO_PORT;
      XProtocolRwPort = DEFAULT_XPROTOCOL_RW_PORT;
      Uri = string.Empty;
      Username = "root";
      Password = string.Empty;
    }

    /// <summary>
    /// Extracts the initial configuration values from the specialized configuration file.
    /// </summary>
    protected override void LoadDefaultsForInstall()
    {
      // This runs after the base load, so values found in the configuration file override anything
      // the base set.
      base.LoadDefaultsForInstall();

      //Get the initial information from the configuration file
      LoadConfigurationFileSettings();
    }

    /// <summary>
    /// Loads the installed code version from the specified product key.
    /// </summary>
    /// <param name="key">
    /// The <see cref="Microsoft.Win32.RegistryKey" /> to use for reading installed application settings.
    /// </param>
    protected override void LoadInstalled(Microsoft.Win32.RegistryKey key)
    {
      Logger.LogInformation("Router Settings - Load Installed - Calling base");
      base.LoadInstalled(key);

      Logger.LogInformation("Router Settings - Load Installed - Load configuration file settings");
      LoadConfigurationFileSettings();
    }

    /// <summary>
    /// Loads settings obtained from the existing configuration file.
    /// </summary>
    private void LoadConfigurationFileSettings()
    {
      // With no configuration file, every property is reset, including Username and Password. When
      // the file exists, properties the file does not supply keep their current values.
      if (!File.Exists(ConfigFile))
      {
        Logger.LogInformation("Router Settings - Load Configuration File Settings - Loading default settings");
        LoadDefaults();
        return;
      }

      Logger.LogInformation("Router Settings - Load Configuration File Settings - Loading IniFileEngine");
      var configFile = new IniFileEngine(ConfigFile).Load();

      //Get the config files objects for each section, if a section was not found skip processing that configuration.
      Logger.LogInformation("Router Settings - Load Configuration File Settings - Getting settings from IniFileEngine");
      // Only the "DEFAULT" section name is matched case-sensitively. The other section and key
      // lookups ignore case.
      var defaultSection = configFile.Sections.FirstOrDefault(section => section.Section.Equals("DEFAULT", StringComparison.Ordinal));

      var routerMetadataCacheSection = configFile.Sections.FirstOrDefault(section => section.Section.StartsWith("metadata_cache", StringComparison.OrdinalIgnoreCase));
      // Hosts are read from the file named by dynamic_state when that file exists. Otherwise they
      // come from bootstrap_server_addresses in the metadata_cache section.
      var dynamicStatePath = defaultSection?.Keys.FirstOrDefault(kvp => kvp.Key.Equals("dynamic_state", StringComparison.OrdinalIgnoreCase)).Value;

      // Get the Configure Cluster setting
      // This code only checks the metadata value which indicates whether the router is configured to a cluster.
      ConfigureRouter = routerMetadataCacheSection != null;
      // The user name is always reset to root, whatever the file contains.
      Username = "root";
      string bootstrapHosts = null;

      //Be able to read the hosts from the dynamic state file for upcoming releases
      if (!string.IsNullOrEmpty(dynamicStatePath) && File.Exists(dynamicStatePath))
      {
        bootstrapHosts = File.ReadAllText(dynamicStatePath);
      }
      else if (routerMetadataCacheSection != null)
      {
        bootstrapHosts = routerMetadataCacheSection.Keys.FirstOrDefault(kvp => kvp.Key.Equals("bootstrap_server_addresses", StringComparison.OrdinalIgnoreCase)).Value;
      }

      // With no host text, or no match, Uri and Port are left unchanged.
      var matches = !string.IsNullOrEmpty(bootstrapHosts) ? _clusterHostsRegex.Match(bootstrapHosts) : null;

      if (matches != null && matches.Success)
      {
        Uri = matches.Groups["host"].Captures[0].Value;

        // in case we have multiple hosts read the port from the first url
        uint clusterPort;
        // A digit run that overflows uint fails to parse and leaves Port unchanged.
        if (uint.TryParse(matches.Groups["port"].Captures[0].Value, out clusterPort))
        {
          Port = clusterPort;
        }
      }

      //Router ports
      uint cPort;

      //bootstrap_rw
      var rwSection = configFile.Sections.FirstOrDefault(section => section.Section.EndsWith("bootstrap_rw", StringComparison.InvariantCultureIgnoreCase));
      // Sections are matched by suffix, so any prefix in the section name is accepted, and the
      // first matching section wins. "bootstrap_x_rw" does not end with "bootstrap_rw", so classic
      // and X protocol sections never collide.
      string rwPort = rwSection?.Keys.FirstOrDefault(kvp => kvp.Key.Equals("bind_port", StringComparison.InvariantCultureIgnoreCase)).Value;
      if (rwPort != null && uint.TryParse(rwPort, out cPort))
      {
        ClassicRwPort = cPort;
      }

      //bootstrap_ro
      var roSection = configFile.Sections.FirstOrDefault(section => section.Section.EndsWith("bootstrap_ro", StringComparison.InvariantCultureIgnoreCase));
      string roPort = roSection?.Keys.FirstOrDefault(kvp => kvp.Key.Equals("bind_port", StringComparison.InvariantCultureIgnoreCase)).Value;
      if (roPort != null && uint.TryParse(roPort, out cPort))
      {
        ClassicRoPort = cPort;
      }

      //bootstrap_x_rw
      var xrwSection = configFile.Sections.FirstOrDefault(section => section.Section.EndsWith("bootstrap_x_rw", StringComparison.InvariantCultureIgnoreCase));
      string xrwPort = xrwSection?.Keys.FirstOrDefault(kvp => kvp.Key.Equals("bind_port", StringComparison.InvariantCultureIgnoreCase)).Value;
      if (xrwPort != null && uint.TryParse(xrwPort, out cPort))
      {
        XProtocolRwPort = cPort;
      }

      //bootstrap_x_ro
      var xroSection = configFile.Sections.FirstOrDefault(section => section.Section.EndsWith("bootstrap_x_ro", StringComparison.InvariantCultureIgnoreCase));
      string xroPort = xroSection?.Keys.FirstOrDefault(kvp => kvp.Key.Equals("bind_port", StringComparison.InvariantCultureIgnoreCase)).Value;
      if (xroPort != null && uint.TryParse(xroPort, out cPort))
      {
        XProtocolRoPort = cPort;
      }

    }
  }
}
