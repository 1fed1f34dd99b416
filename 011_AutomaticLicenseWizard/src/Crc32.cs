using System.Security.Cryptography;

namespace AutomaticLicenseWizard
{
	/// <summary>
	/// CRC-32 (polynomial 0xEDB88320, as in zip); the hash is the CRC in big-endian byte order.
	/// </summary>
	public class Crc32 : HashAlgorithm
	{
		private static readonly uint[] Table = CreateTable();
		private uint crc;

		public Crc32()
		{
			this.HashSizeValue = 32;
			this.Initialize();
		}

		private static uint[] CreateTable()
		{
			uint[] table = new uint[ 256 ];
			for ( uint i = 0; i < 256; i++ )
			{
				uint c = i;
				for ( int k = 0; k < 8; k++ )
				{
					c = ( c & 1 ) != 0 ? 0xEDB88320u ^ ( c >> 1 ) : c >> 1;
				}
				table[ i ] = c;
			}
			return table;
		}

		public override void Initialize()
		{
			this.crc = 0xFFFFFFFFu;
		}

		protected override void HashCore( byte[] array, int ibStart, int cbSize )
		{
			for ( int i = ibStart; i < ibStart + cbSize; i++ )
			{
				this.crc = Table[ ( this.crc ^ array[ i ] ) & 0xFF ] ^ ( this.crc >> 8 );
			}
		}

		protected override byte[] HashFinal()
		{
			uint value = ~this.crc;
			return new byte[] { (byte)( value >> 24 ), (byte)( value >> 16 ), (byte)( value >> 8 ), (byte)value };
		}
	}
}
