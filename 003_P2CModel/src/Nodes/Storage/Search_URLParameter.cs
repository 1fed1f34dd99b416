/*
 * A singleton marker parameter: the NEMX URL convertors test for this type and then build URLs
 * that point at the message itself instead of its parent listing.
 */
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage
{
    public class Search_URLParameter : IURLConvertorParameter
    {
        private static Search_URLParameter self = new Search_URLParameter();

        public static Search_URLParameter Self
        {
            get
            {
                return self;
            }
        }

    }
}
