using P2CModel.NodesLogic;
using UtilsLib.PropertyUtils;

namespace P2CModel.Nodes.Smart_Analyser
{
    /// <summary>
    /// A user account that the analyzer found in a registry, shown by its name, domain and password
    /// hash.
    /// </summary>
    public class SAUserNode : CheckableNode
    {
        private readonly string name;
        private readonly PropertyBag propertyBag = new PropertyBag();

        public SAUserNode(INode parent, string name, string domain, string domainName, string passwordHash)
            : base(parent)
        {
            this.name = name;
            nodesReaded = true;
            string category = resourceManager.GetHeader("SAUserNode.UserInfo");
            propertyBag.Properties.Add(new PropertySpec(resourceManager.GetHeader("SAUserNode.Domain"), typeof(string), category, null, domain));
            propertyBag.Properties.Add(new PropertySpec(resourceManager.GetHeader("SAUserNode.DomainName"), typeof(string), category, null, domainName));
            propertyBag.Properties.Add(new PropertySpec(resourceManager.GetHeader("SAUserNode.PasswordHash"), typeof(string), category, null, passwordHash));
        }

        public override NodeCategory Category
        {
            get { return NodeCategory.Unknown; }
        }

        public override string IconName
        {
            get { return "registry"; }
        }

        public override string Name
        {
            get { return name; }
        }

        protected override PropertyBag PropertyBag
        {
            get { return propertyBag; }
        }

        protected override IReader CreateReader()
        {
            return null;
        }
    }
}
