using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Xml;

namespace CommanderControlLib
{
	/// <summary>
	/// Keeps AppFolderConfig's settings in the XML file given by SetConfigFilePath; Save writes them.
	/// </summary>
	public class CustomSettingsProvider : SettingsProvider
	{
		public const string ProviderName = "CustomSettingsProvider";
		private readonly Dictionary<string, string> values = new Dictionary<string, string>();
		private string configFilePath;

		public override string ApplicationName { get; set; }

		public override string Name { get { return ProviderName; } }

		public override void Initialize(string name, NameValueCollection config)
		{
			base.Initialize(ProviderName, config);
		}

		public void SetConfigFilePath(string path)
		{
			configFilePath = path;
			values.Clear();
			if (!File.Exists(path))
				return;
			XmlDocument doc = new XmlDocument();
			doc.Load(path);
			foreach (XmlNode node in doc.DocumentElement.ChildNodes)
				if (node is XmlElement)
					values[((XmlElement)node).GetAttribute("name")] = node.InnerText;
		}

		public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection collection)
		{
			SettingsPropertyValueCollection result = new SettingsPropertyValueCollection();
			foreach (SettingsProperty property in collection)
			{
				SettingsPropertyValue value = new SettingsPropertyValue(property);
				string serialized;
				if (values.TryGetValue(property.Name, out serialized))
					value.SerializedValue = serialized;
				value.IsDirty = false;
				result.Add(value);
			}
			return result;
		}

		public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection collection)
		{
			foreach (SettingsPropertyValue value in collection)
				if (value.SerializedValue is string)
					values[value.Name] = (string)value.SerializedValue;
		}

		public void Save()
		{
			XmlDocument doc = new XmlDocument();
			XmlElement root = doc.CreateElement("settings");
			doc.AppendChild(root);
			foreach (KeyValuePair<string, string> pair in values)
			{
				XmlElement setting = doc.CreateElement("setting");
				setting.SetAttribute("name", pair.Key);
				setting.InnerText = pair.Value;
				root.AppendChild(setting);
			}
			string folder = Path.GetDirectoryName(configFilePath);
			if (!string.IsNullOrEmpty(folder))
				Directory.CreateDirectory(folder);
			doc.Save(configFilePath);
		}
	}
}
