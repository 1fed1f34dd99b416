/*
 * Declares a callback type that receives a BaseSession.
 */
using P2CModel.Nodes.Storage;
using System.Xml.Serialization;
using P2CModel.NativeWrappers;
using P2CModel.Utils;
using P2CModel.Tasks;
using P2CModel.NodesLogic;

namespace P2CModel.Sessions
{
    public delegate void BaseSessionDelegate(BaseSession session);
}
