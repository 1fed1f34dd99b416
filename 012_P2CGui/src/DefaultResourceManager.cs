using System.Reflection;
using System.Resources;

namespace P2CGui
{
    /// <summary>
    /// The program's own header and message texts, embedded in the assembly given at start under the
    /// names given (LoadResources). The one created last is the default; a key it lacks comes back as
    /// the key itself, as in the model's resource manager.
    /// </summary>
    internal class DefaultResourceManager
    {
        private readonly ResourceManager headers;
        private readonly ResourceManager messages;

        public DefaultResourceManager(Assembly assembly, string iconsPrefix, string imagesPrefix,
            string headerResources, string messageResources)
        {
            headers = new ResourceManager(headerResources, assembly);
            messages = new ResourceManager(messageResources, assembly);
            Default = this;
        }

        public static DefaultResourceManager Default { get; private set; }

        public string GetHeader(string name)
        {
            return headers.GetString(name) ?? name;
        }

        public string GetMessage(string name)
        {
            return messages.GetString(name) ?? name;
        }
    }
}
