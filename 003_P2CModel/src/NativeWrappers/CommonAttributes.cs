/*
 * Holds shared attribute-name strings for stream failure, stream name, property and category as
 * static read-only fields.
 */
using System;

namespace P2CModel.NativeWrappers
{
	public class CommonAttributes
	{
		public static readonly String anStreamFailed = "StreamFailed";
		public static readonly String anStreamName = "StreamName";
		public static readonly String anProperty = "Property";
		public static readonly String anCategory = "Category";
	}
}
