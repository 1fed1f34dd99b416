/*
 * Represents a Firefox history entry as a leaf node that cannot be indexed. Its icon starts as the
 * default url_icon and is replaced when an icon stream yields an image that the main model
 * registers and reports as cached. The visit_type value is swapped for a localized label before
 * the base builds the property.
 */
using System.IO;

using P2CModel;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using System;
using UtilsLib.PropertyUtils;
namespace P2CModel.Nodes.Storage.Firefox
{
	[NodeType("Firefox")]
	[NodeType("FirefoxHistory")]
	public class FirefoxPlacesRecordNode: P2CModel.NodesLogic.StorageNode
	{
		public class FirefoxPlacesRecordNodeGenerator: IStorageNodeGenerator
		{
			#region IStorageNodeGenerator Members

			public StorageNode CreateNode (INode parent, StorageWrapper storage)
			{
				return new FirefoxPlacesRecordNode (parent, storage);
			}

			#endregion IStorageNodeGenerator Members

		} // class FirefoxPlacesRecordNodeGenerator

		/// <summary>
		/// Starts as the default icon name; only ProcessStream replaces it.
		/// </summary>
		private string iconName = "url_icon";

		public FirefoxPlacesRecordNode (INode parent, StorageWrapper storage) : base (parent, storage)
		{
		}

        internal override string PropertyResourcePrefics
        {
	        get
            {
                return "Properties.Firefox.";
            }
        }

		internal override string DefaultPropertyCategory
		{
	        get
            {
                return resourceManager.GetHeader ("Properties.Category.FirefoxPlaces");
            }
        }

        public override bool IsContainer
        {
            get
            {
                return false;
            }
        }

		public override string IconName
		{
			get
			{
				return iconName;
			}
		}

        protected override void ProcessStream(IStreamValue stream)
        {
            if (stream.Name == "icon")
            {
                // Icon values that are not a MemoryStream are skipped, leaving the default icon.
                MemoryStream ms = stream.Value as MemoryStream;
                 if (ms != null)
				{
					try
					{
						string imageName = null;
						bool cached = false;

                        // The model receives the raw image bytes and reports back, through the ref
                        // arguments, the name it stored them under and whether they were cached.
                        Model.Model.MainModel.OnAddNativeImage(ms.ToArray(), null, ref imageName, ref cached);

						// The icon changes only when the image was cached under a non-empty name.
						if ((cached == true) && (imageName != null) && (imageName.Length > 0))
						{
							iconName = imageName;
						}
					}
					catch (System.Exception ex)
					{
                        // Errors are traced and swallowed, so a bad icon leaves the current icon
                        // in place and does not propagate.
                        System.Diagnostics.Trace.WriteLine(ex);
                    }
				}
            }
            else
            {
                base.ProcessStream(stream);
            }
        }

        protected override PropertySpec CreatePropertySpec(string propertyName, string category, object val)
        {
            if (propertyName == "visit_type")
            {
                // The raw value becomes part of a resource key; for example, a value of 1 looks up
                // "Properties.Firefox.visit_type_1".
                val = resourceManager.GetHeader("Properties.Firefox." + "visit_type_" + val.ToString());
            }

            return base.CreatePropertySpec(propertyName, category, val);
        }


        public override bool CanBeIndexed
        {
            get
            {
                return false;
            }
        }
    }
}
