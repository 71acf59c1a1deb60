/*
 * Typed field reads with widened results. ReadUInt32 returns long because 4294967295 exceeds the
 * int maximum of 2147483647, and ReadFloat32 returns double.
 */
using System;
namespace QuavaRel.MenuProtocol.SAL
{
	internal interface IValueReader
	{
		byte[] ReadBytes(int fieldSize);
		int ReadUInt8();
		int ReadUInt16();
		long ReadUInt32();
		UInt64 ReadUInt64();
		int ReadSInt8();
		int ReadSInt16();
		int ReadSInt32();
		Int64 ReadSInt64();
		double ReadFloat32();
		double ReadDouble64();
		String ReadString();
		char ReadChar();
		String ReadDate();
		int ReadSangle();
		bool ReadBoolean();
	}
}
