/*
 * Models a NEMX contact record as a leaf node that keeps a few common contact fields and files its
 * properties under personal, home, work, other and notes headers. The static constructor fills the
 * inherited categoriesMap, which maps property names to these headers, once for the type.
 * CreatePropertySpec then takes each property's category from that map. ProcessStream lets the
 * base class handle every stream first, then copies selected string values into fields exposed
 * through read-only properties. The nested generator creates instances for storage code.
 */
using System;
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;
using UtilsLib.PropertyUtils;

namespace P2CModel.Nodes.Storage.NEMX.Contacts {
	/// <summary>
	/// Represents the node for NEMX contact properties stream.
	/// </summary>
	[NodeType("SkipItem")]
	[NodeType("NEMX")]
	public class NEMX_ContactRecordNode : NEMX_MessageNode {
		/// <summary>
		/// Every field starts as an empty string, so its getter returns "" when the matching stream
		/// never arrives.
		/// </summary>
		private string nickName = "";
		private string email = ""; 
		private string firstName = "";
		private string lastName = ""; 
		private string country = ""; 
		private string city = "";
		private string address = "";

		/// <summary>
		/// Static field initializers run before the static constructor body, so these headers are
		/// already resolved when the map is filled below.
		/// </summary>
		internal static String PersonalCategory = resourceManager.GetHeader("Properties.NEMX.personal_attributes");
		internal static String HomeCategory = resourceManager.GetHeader("Properties.NEMX.home_attributes");
		internal static String WorkCategory = resourceManager.GetHeader("Properties.NEMX.work_attributes");
		internal static String OtherCategory = resourceManager.GetHeader("Properties.NEMX.other_attributes");
		internal static String NotesCategory = resourceManager.GetHeader("Properties.NEMX.notes_attributes");
		
		static NEMX_ContactRecordNode() {
			// The keys must equal the incoming property names exactly for the lookup in
			// CreatePropertySpec to find them.
			categoriesMap.Add("contacts_nick_name", PersonalCategory);
			categoriesMap.Add("contacts_full_name", PersonalCategory);
			categoriesMap.Add("contacts_first_name", PersonalCategory);
			categoriesMap.Add("contacts_middle_name", PersonalCategory);
			categoriesMap.Add("contacts_last_name", PersonalCategory);
			categoriesMap.Add("contacts_email", PersonalCategory);
			
			categoriesMap.Add("contacts_address", HomeCategory);
			categoriesMap.Add("contacts_city", HomeCategory);
			categoriesMap.Add("contacts_country", HomeCategory);
			categoriesMap.Add("contacts_state", HomeCategory);
			categoriesMap.Add("contacts_zip", HomeCategory);
			categoriesMap.Add("contacts_phone", HomeCategory);
			categoriesMap.Add("contacts_fax", HomeCategory);
			categoriesMap.Add("contacts_mobile", HomeCategory);
			categoriesMap.Add("contacts_web", HomeCategory);
						
			categoriesMap.Add("contacts_title", WorkCategory);
			categoriesMap.Add("contacts_company", WorkCategory);
			categoriesMap.Add("contacts_adress_work", WorkCategory);
			categoriesMap.Add("contacts_city_work", WorkCategory);
			categoriesMap.Add("contacts_country_work", WorkCategory);
			categoriesMap.Add("contacts_state_work", WorkCategory);
			categoriesMap.Add("contacts_zip_work", WorkCategory);
			categoriesMap.Add("contacts_phone_work", WorkCategory);
			categoriesMap.Add("contacts_fax_work", WorkCategory);
			categoriesMap.Add("contacts_mobile_work", WorkCategory);
			categoriesMap.Add("contacts_web_work", WorkCategory);

			categoriesMap.Add("contacts_other_mails", OtherCategory);
			categoriesMap.Add("contacts_other_phones", OtherCategory);
			categoriesMap.Add("contacts_other_web", OtherCategory);

			categoriesMap.Add("contacts_notes", NotesCategory);
		}

		public NEMX_ContactRecordNode(INode parent, StorageWrapper storage)
			: base(parent, storage) {
		}

		public string NickName { get { return nickName; } }
		public string Email { get { return email; } }
		public string FirstName { get { return firstName; } }
		public string LastName { get { return lastName; } }
		public string Country { get { return country; } }
		public string City { get { return city; } }
		public string Address { get { return address; } }
		public override bool IsContainer { get { return false; } }

		public override string IconName {
			get {
				return "mailcontacts";
			}
		}
		protected override PropertySpec CreatePropertySpec(string propertyName, String category, Object val) {
			Object value = val;
			String propCategory = category;
			// The out argument overwrites the copy of category made just above. For example,
			// "contacts_notes" gets NotesCategory, and an unmapped name gets whatever TryGetValue
			// assigns on a miss rather than the category argument.
			categoriesMap.TryGetValue(propertyName, out propCategory);

			return base.CreatePropertySpec(propertyName, propCategory, value);
		}

		protected override void ProcessStream(IStreamValue stream) {
			// The base class runs first and sees every stream, including the contact streams
			// handled below.
			base.ProcessStream(stream);
			switch (stream.Name) {
				case "contacts_nick_name":
					// Each cast expects a string. A non-string value throws InvalidCastException,
					// and a null value replaces the "" default with null.
					nickName = (string)stream.Value;
					break;
				case "contacts_email":
					email = (string)stream.Value;
					break;
				case "contacts_first_name":
					firstName = (string)stream.Value;
					break;
				case "contacts_last_name":
					lastName = (string)stream.Value;
					break;
				case "contacts_country":
					country = (string)stream.Value;
					break;
				case "contacts_city":
					city = (string)stream.Value;
					break;
				case "contacts_address":
					address = (string)stream.Value;
					break;
			}
		}

		#region Generator
		public class NEMX_ContactRecordNodeGenerator : IStorageNodeGenerator {
			public StorageNode CreateNode(INode parent, StorageWrapper storage) {
				return new NEMX_ContactRecordNode(parent, storage);
			}
		}
		#endregion
	}
}
