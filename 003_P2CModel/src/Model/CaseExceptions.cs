using dorlafen.Interfaces;
using System;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using P2CModel.Nodes.Storage;
using P2CTypes;

namespace P2CModel.Model
{
	/// <summary>
	/// Indicates case modification - can't happen while ComputingTask active
	/// </summary>
	public class CaseUpdateCancelException : Exception   //on saving
	{
	}

	/// <summary>
	/// Indicates operation on closed case - mainly on commands
	/// </summary>
	public class CaseClosedException : Exception  //on running command
	{
	}
}
