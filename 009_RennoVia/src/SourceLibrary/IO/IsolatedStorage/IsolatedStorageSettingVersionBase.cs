using System;
using System.IO.IsolatedStorage;
using System.IO;

namespace SourceLibrary.IO.IsolatedStorage
{
	/// <summary>
	/// Это базовый класс для класса, который сохраняет настройки в файла в двоичном формат. (BINARY)
	/// Отличие от IsolatedStorageSettingBase в том, что IsolatedStorageSettingVersionBase поддерживает версию, которая повшает загружать
	/// старый настройки. 
	/// </summary>
	public abstract class IsolatedStorageSettingVersionBase : IsolatedStorageSettingBase
	{
		/// <summary>
		/// Written ahead of the version. Loading rejects any file whose first string differs.
		/// </summary>
		private const string c_Check = "BINSETTING";
		private int m_Version;

		/// <summary>
		/// Это виртуальный метод, который вызывается всегда, когда данные прочитаны из файла. 
		/// </summary>
		/// <param name="p_File">Файл, который содержит данные</param>
		/// <param name="p_CurrentVersion">Версия сохранения</param>
		protected abstract void OnLoad(IsolatedStorageFileStream p_File, int p_CurrentVersion);

		/// <summary>
		/// Конструктор класса. Все конструкторы наследнико должны (не обязательно) передавать версию настройки. 
		/// </summary>
		/// <param name="p_Version">Версия настроки. Версия должна быть больше 0.</param>
		public IsolatedStorageSettingVersionBase(int p_Version)
		{
			m_Version = p_Version;
		}
		
		/// <summary>
		/// Версия данных, которые будут сохранены. 
		/// </summary>
		public virtual int Version
		{
			get
			{
				return m_Version;
			}
		}

		/// <summary>
		/// Данный метод вызывается из сохраненного метода перед вызовом метода OnLoad. 
		/// </summary>
		/// <param name="p_File"></param>
		protected override void OnLoad(IsolatedStorageFileStream p_File)
		{
			string check;
			IsolatedStorageSettingBase.Read(p_File, out check);
			// Fails on files without the marker, such as ones not saved through this class.
			if (check != c_Check) throw new InvalidDataException();

			int version;
			// The stored version, not the current Version, is passed on, so derived classes can
			// read older layouts.
			IsolatedStorageSettingBase.Read(p_File, out version);

			// The stream is left just after the header, so derived reads start at their own data.
			OnLoad(p_File, version);
		}

		/// <summary>
		/// Данный метод вызывается из сохраненного метода перед вызовом метода OnSave. 
		/// </summary>
		/// <param name="p_File"></param>
		protected override void OnSave(IsolatedStorageFileStream p_File)
		{
			// The write order (marker, then version) must match the read order in OnLoad.
			IsolatedStorageSettingBase.Write(p_File, c_Check);
			// Uses the virtual Version, so an override decides the number stored.
			IsolatedStorageSettingBase.Write(p_File, Version);
		}
	}
}
