// log4net reads its configuration from the application's config file.
[assembly: log4net.Config.XmlConfigurator(Watch = true)]
