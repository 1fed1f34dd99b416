using System.IO;
using System.IO.IsolatedStorage;

namespace SourceLibrary.IO.IsolatedStorage
{
	/// <summary>
	/// Base of the classes that keep their settings in a binary file of the isolated storage: the
	/// derived class reads and writes its data in OnLoad and OnSave, with the Read and Write helpers.
	/// </summary>
	public abstract class IsolatedStorageSettingBase
	{
		protected abstract void OnLoad(IsolatedStorageFileStream p_File);

		protected abstract void OnSave(IsolatedStorageFileStream p_File);

		public static void Read(Stream p_File, out string p_Value)
		{
			p_Value = new BinaryReader(p_File).ReadString();
		}

		public static void Read(Stream p_File, out int p_Value)
		{
			p_Value = new BinaryReader(p_File).ReadInt32();
		}

		public static void Write(Stream p_File, string p_Value)
		{
			new BinaryWriter(p_File).Write(p_Value);
		}

		public static void Write(Stream p_File, int p_Value)
		{
			new BinaryWriter(p_File).Write(p_Value);
		}
	}
}
