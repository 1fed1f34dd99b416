/*
 * Exposes a Firefox cache record as a node that shows its properties and, through TextInfo, the
 * stored response head text. ProcessStream intercepts the file_is_missing stream to set a flag
 * that turns off container behaviour, and hands every other stream to the base. CreatePropertySpec
 * rewrites the two server time properties from their RFC 1123 string form into the display form of
 * DateTimeCaster. The response head is read from storage on first access and cached for the node's
 * lifetime.
 */
using P2CModel;
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;
using dorlafen.Interfaces;
using UtilsLib.PropertyUtils;

namespace P2CModel.Nodes.Storage.Firefox
{
	[NodeType("FirefoxCache")]
	[NodeType("Firefox")]
	public class FirefoxCacheRecordNode: DetectingFileNode, ITextInfoNode
	{
		public class FirefoxCacheRecordNodeGenerator: IStorageNodeGenerator
		{
			#region IStorageNodeGenerator Members

			public StorageNode CreateNode (INode parent, StorageWrapper storage)
			{
				return new FirefoxCacheRecordNode (parent, storage);
			}

			#endregion IStorageNodeGenerator Members

		} // class FirefoxCacheRecordNodeGenerator

		/// <summary>
		/// Caches the response head, where null means not yet loaded. The same object is also the
		/// lock for loading it.
		/// </summary>
		UtilsLib.Generic.ObjectRef<string> responseHead = new UtilsLib.Generic.ObjectRef<string>( null ); 

        /// <summary>
        /// Stays false until a file_is_missing stream arrives.
        /// </summary>
        bool isMissing = false;

		public FirefoxCacheRecordNode (INode parent, StorageWrapper storage) : base (parent, storage)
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
                return resourceManager.GetHeader ("Properties.Category.FirefoxCache");
            }
        }

        protected override void ProcessStream(IStreamValue stream)
        {
            if (stream.Name == "file_is_missing")
            {
                // The stream value must be a boxed bool, or the cast throws.
                isMissing = (bool)stream.Value;
            }
            else
            {
                base.ProcessStream(stream);
            }
        }

        protected override PropertySpec CreatePropertySpec(string propertyName, string category, object val)
        {
            // Only these two names are reformatted; every other property goes to the base
            // implementation unchanged.
            if (propertyName == "server_time" || propertyName == "server_last_modified")
            {
                object o = val;
                try
                {
                    // The "r" pattern accepts only RFC 1123 strings ending in GMT. Any other text
                    // throws, and o keeps the raw value.
                    System.DateTime dt = System.DateTime.ParseExact(val.ToString(), "r", null);
                    o = new DateTimeCaster(dt).ToString();
                }
                catch (System.Exception exception)
                {
                    // A bad time string is logged and not rethrown, so the property still appears
                    // with its original text.
                    fileListener.WriteLine(new System.Exception(string.Format("Not valid time string : {0}", val), exception));
                }

                // Uses CreatePropertySpecDirect, bypassing the base CreatePropertySpec, for both
                // converted and unconverted values.
                return CreatePropertySpecDirect(propertyName, category, o);
            }

            return base.CreatePropertySpec(propertyName, category, val);
        }

		public override bool IsContainer
		{
			get
			{
				// A record whose file is missing is never treated as a container, whatever the
				// base reports.
				if (isMissing)
				{
					return false;
				}
				else
				{
					return base.IsContainer;
				}
			}
		}

        public override bool NeedExtensionCheck()
        {
            return false;
        }

        public bool IsMissing
        {
            get
            {
                return isMissing;
            }
        }

        public string TextInfo
        {
            get
            {
                // The lock keeps concurrent callers from opening the stream twice; only the first
                // caller to find a null cache reads storage.
                lock ( responseHead )
                {
                    if ( responseHead.Value == null )
                    {
                        try
                        {
                            if ( Storage.HasStream( "response_head" ) )
                            {
                                using ( StreamWrapper sw = Storage.OpenStream( "response_head" ) )
                                {
                                    responseHead.Value = ( string )sw.Value;
                                }
                            } 
                            else
                            {
                                // An empty string marks a record without a response_head stream,
                                // so later calls skip the storage lookup.
                                responseHead.Value = "";
                            }
                        }
                        catch ( BaseNativeException ex )
                        {
                            // Only BaseNativeException is caught. It is traced and cached as
                            // empty, so a failed read is not retried.
                            System.Diagnostics.Trace.WriteLine( ex );
                            responseHead.Value = "";
                        }
                    }
                }
                return responseHead.Value;
            }
        }
    }
}
