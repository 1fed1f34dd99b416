/*
 * Bridges a native text cache to the active case's stored converted text. The constructor hands
 * native code two callbacks. The get callback loads encrypted text for a url and language,
 * decrypts it natively and returns it in a block of unmanaged memory. The set callback pads the
 * text, encrypts it natively with a 16-byte hash, then updates or adds the entry in the case. Both
 * callbacks report exceptions to the model instead of letting them reach native code.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using P2CModel.Nodes.Storage;
using P2CModel.Model;
using dorlafen.Interfaces.CaseDB;
using UtilsLib.Native;

namespace P2CModel.NativeWrappers
{
	public class TextCache : IDisposable
	{
		static int MD5_HASH_SIZE = 16;
		/// <summary>
		/// Held in fields so the delegates passed to native code stay reachable as long as this
		/// wrapper lives; a collected delegate would leave native code calling a dead pointer.
		/// </summary>
		GetConvertedTextDelegate getConvertedTextCallback;
		SetConvertedTextDelegate setConvertedTextCallback;

		#region Import methods

		[DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr ctor_TextCache(GetConvertedTextDelegate getConvertedTextCallback,
											SetConvertedTextDelegate setConvertedTextCallback,
											ref IntPtr self);

		[DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr dtor_TextCache(IntPtr self);

		[DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr ConvertedTextEncrypt(IntPtr url, int urlSize, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1)] byte[] data, int dataSize, IntPtr sumHash, IntPtr encryptedData);

		[DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr ConvertedTextDecrypt(IntPtr url, int urlSize, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1)] byte[] sumHash, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1)] byte[] encryptedData, int dataSize, IntPtr decryptedData);
		#endregion Import methods

		#region public methods

		IntPtr self = IntPtr.Zero;

		/// <summary>
		/// Initializes the wrapper for native C++ object.
		/// </summary>
		/// <exception cref="BaseNativeException">In case of base native exception.</exception>
		public TextCache()
		{
			getConvertedTextCallback = OnGetConvertedText;
			setConvertedTextCallback = OnSetConvertedText;
			BaseNativeException.Dispatch(ctor_TextCache(getConvertedTextCallback, setConvertedTextCallback, ref self));
		}

		private void OnGetConvertedText(IntPtr urlPtr, int urlSize, [MarshalAs(UnmanagedType.LPWStr)] string language,
										ref IntPtr data, ref int dataSize)
		{
			try
			{
				Case activeCase = null;
				Model.Model.MainModel.GetActiveCase(out activeCase);

				// With no active case, or no stored text, data and dataSize are left as the caller
				// passed them.
				if (activeCase != null)
				{
					string url = Marshal.PtrToStringUni(urlPtr);
					dorlafen.Interfaces.CaseDB.EncryptedConvertedText convertedText = activeCase.Provider.GetConvertedText(url, language);
					if (convertedText == null)
						return;

					// The decrypted buffer is as long as the stored encrypted data, including any
					// padding added when it was saved.
					int decryptedDataSize = convertedText.Data.Length;

					byte[] decryptedData = new byte[decryptedDataSize];
					using(GCHandleGuard decryptedDataGuard = new GCHandleGuard(decryptedData))
					{
						BaseNativeException.Dispatch(ConvertedTextDecrypt(urlPtr, urlSize, convertedText.SumHash, convertedText.Data, decryptedDataSize, decryptedDataGuard.Ptr));
					}

					// The result is copied into a CoTaskMem block and handed to the native caller
					// through data; nothing here frees it.
					data = Marshal.AllocCoTaskMem(decryptedDataSize);
					Marshal.Copy(decryptedData, 0, data, decryptedDataSize);
					dataSize = decryptedDataSize;
				}
			}
			catch(Exception ex)
			{
				Model.Model.MainModel.OnProcessException(ex);
			}
		}

		private object sync = new object();
		private void OnSetConvertedText(IntPtr urlPtr, int urlSize, [MarshalAs(UnmanagedType.LPWStr)] string language,
										IntPtr dataPtr, int dataSize)
		{

			try
			{
				const int ct_min_len = 8;
				// Size is rounded up to a multiple of 8, e.g. 13 gives 13 % 8 = 5, plus 3 is 16;
				// 16 and 0 stay unchanged.
				int realDataSize = dataSize;
				if (dataSize % ct_min_len > 0)
					realDataSize += (ct_min_len - dataSize % ct_min_len);


				byte[] data = new byte[realDataSize];
				// Bytes past dataSize stay zero, so the padding is zero-filled; a null pointer or
				// zero size leaves the whole buffer zero.
				if (dataSize > 0 && dataPtr != IntPtr.Zero)
				{
					Marshal.Copy(dataPtr, data, 0, dataSize);
				}

				byte[] sumHash = new byte[MD5_HASH_SIZE];
				byte[] encryptedData = new byte[realDataSize];

				using(GCHandleGuard sumHashGuard = new GCHandleGuard(sumHash))
				{
					using(GCHandleGuard encryptedDataGuard = new GCHandleGuard(encryptedData))
					{
						BaseNativeException.Dispatch(ConvertedTextEncrypt(urlPtr, urlSize, data, realDataSize, sumHashGuard.Ptr, encryptedDataGuard.Ptr));
					}
				}

				// Encryption runs before the case check, so its result is discarded when no case
				// is active.
				Case activeCase = null;
				Model.Model.MainModel.GetActiveCase(out activeCase);

				if (activeCase != null)
				{
					string url = Marshal.PtrToStringUni(urlPtr);

					// Keeps the id lookup and the following add or update together, so two
					// callbacks on this instance cannot both find no id for one url and add it
					// twice.
					lock(sync)
					{
						int convertedTextId = activeCase.Provider.GetIdConvertedText(url);
						if (convertedTextId > 0)
						{
							activeCase.Provider.UpdateConvertedText(convertedTextId, language, sumHash, encryptedData);
						}
						else
						{
							// A new entry needs the url's mount point node as parent; without one
							// an error is traced and nothing is stored.
							MountPointNode parentNode = Utils.NodeUtils.GetMountPointNodeByUrl(url) as MountPointNode;
							if (parentNode == null)
							{
								Trace.WriteLine(Model.Model.MainModel.ResourceManager.GetMessage("FailNavigateByUrlRecognizedNode"), Model.Model.MainModel.ResourceManager.GetHeader("Error"));
								return;
							}
							activeCase.Provider.AddConvertedText(url, parentNode.Id, language, sumHash, encryptedData);
						}
					}
				}
			}
			catch(Exception ex)
			{
				Model.Model.MainModel.OnProcessException(ex);
			}
		}

		public IntPtr Self
		{
			get { return self; }
		}

		#endregion public methods

		#region IDisposable Members

		/// <summary>
		/// Release unmanaged objects.
		/// </summary>
		public void Dispose()
		{
			lock(this)
			{
				// Zeroing self after destruction makes later calls, including the finalizer's, do
				// nothing.
				if (self != IntPtr.Zero)
				{
					BaseNativeException.Dispatch(dtor_TextCache(self));
					self = IntPtr.Zero;
				}
			}
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Finalizer.
		/// </summary>
		~TextCache()
		{
			Dispose();
		}

		#endregion IDisposable Members
	}
}
