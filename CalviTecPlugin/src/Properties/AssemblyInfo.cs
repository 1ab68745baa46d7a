[assembly: CommonPlugin.AttributePluginName("CalviTecPlugin.CalviTecPlugin")]
