/*
 * Contract for reading a buffer in a given number of fixed-size portions, or the rest as a string.
 * Also declares the And, Not and Or operator kinds.
 */
namespace P2CModel.Parsers
{
    public interface IBufferReader
    {
		/// <param name="portionSize">размер портции</param>
		/// <param name="portionCount">количество портций</param>
    	byte[] ReadBuffer( int portionSize, int portionCount );

        string ReadToEnd();
    }

public enum OperatorType
{
    And,
    Not,
    Or
}
}
