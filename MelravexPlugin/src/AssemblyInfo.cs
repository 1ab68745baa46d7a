[assembly: CommonPlugin.AttributePluginName("MelravexPlugin.MelravexPlugin")]
