/*
 * Progress callback that receives a map from an UpdateValue field to its text.
 */
using System;
using System.Collections.Generic;

namespace P2CModel.Tasks.Helpers
{
    public enum UpdateValue { Source, Destination, Progress, ProgressCount }

	public delegate void UpdateProgressDelagate(Dictionary<UpdateValue, string> changes);
}
