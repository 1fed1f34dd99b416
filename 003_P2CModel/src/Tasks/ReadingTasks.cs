using P2CTypes;
using P2CModel;
using P2CModel.Model;
using P2CModel.NodesLogic;
using P2CModel.Nodes.Storage;
using P2CModel.NativeWrappers;
using P2CModel.CounterLogic;
using P2CModel.Exceptions;
using UtilsLib;
using dorlafen.Interfaces;
using P2CModel.LogLogic;

namespace P2CModel.Tasks
{
}
