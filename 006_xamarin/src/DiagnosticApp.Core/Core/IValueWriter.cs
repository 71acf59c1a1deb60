/*
 * Typed field writes that mirror IValueReader. WriteUInt32 likewise takes Int64, but WriteFloat32
 * takes a float while ReadFloat32 returns a double; Flush is also part of the contract.
 */
using System;
namespace QuavaRel.MenuProtocol.SAL
{
	internal interface IValueWriter
	{
		void WriteBytes(byte[] x);
		void WriteUInt8(int x);
		void WriteUInt16(int x);
		void WriteUInt32(Int64 x);
		void WriteUInt64(UInt64 x);
		void WriteSInt8(int x);
		void WriteSInt16(int x);
		void WriteSInt32(int x);
		void WriteSInt64(Int64 x);
		void WriteFloat32(float x);
		void WriteDouble64(double x);
		void WriteString(string x);
		void WriteChar(char x);
		void WriteDate(string x);
		void WriteSangle(int x);
		void Flush();
	}
}
