/*
 * Stores per-user settings for a folder view: grid layouts keyed by string and a list of user
 * regex templates. It reads and writes them through CustomSettingsProvider, using a file path
 * given to the constructor.
 */
using System;
using System.Configuration;
using UtilsLib.Utills;
using UtilsLib.Generic;

namespace CommanderControlLib
{
	[Serializable]
	public class RegExTemplate : ICloneable
	{
		public RegExTemplate() {}
		public RegExTemplate(string description, string template)
		{
			this.description = description;
			this.template = template;
		}

		public string description;
		public string template;

		#region ICloneable Members

		/// <summary>
		/// Strings are immutable, so the new template shares nothing that can change.
		/// </summary>
		public object Clone()
		{
			return new RegExTemplate(description, template);
		}

		#endregion
	}


	[SettingsProvider(typeof(CustomSettingsProvider))]
	public class AppFolderConfig : ApplicationSettingsBase
	{
		/// <summary>
		/// The path is set on the provider as the object is built, before any setting can be read
		/// through it.
		/// </summary>
		public AppFolderConfig(string configFilePath)
		{
			((CustomSettingsProvider)(this.Providers[CustomSettingsProvider.ProviderName])).
				SetConfigFilePath(configFilePath);
		}

		/// <summary>
		/// base.Save passes the current values to the provider first; the provider's own Save runs
		/// after, so it sees those values.
		/// </summary>
		public override void Save()
		{
			base.Save();
			((CustomSettingsProvider)(this.Providers[CustomSettingsProvider.ProviderName])).
				Save();
		}

		[UserScopedSetting()]
		public SerializableDictionary<string, GridSortingRules> GridConfig
		{
			get { return (SerializableDictionary<string, GridSortingRules>)this["GridConfig"]; }
			set { this["GridConfig"] = value; }
		}

		[UserScopedSetting()]
		public ClonableList<RegExTemplate> UserRegExTemplates
		{
			get { return (ClonableList<RegExTemplate>)this["UserRegExTemplates"]; }
			set { this["UserRegExTemplates"] = value; }
		}
	}
}
