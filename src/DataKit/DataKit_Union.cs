/*
 * Lays several field views over the same 2, 4 or 8 bytes, so writing one member and reading
 * another reinterprets those bytes with no conversion. Which byte ends up in _b0 depends on the
 * machine's byte order.
 */
using System.Runtime.InteropServices;

namespace DataKit
{
	// 2바이트 공용체
	[StructLayout(LayoutKind.Explicit, Size = 2)]
	public struct Union_2byte
	{
		[FieldOffset(0)]	public short		m_short;
		[FieldOffset(0)]	public ushort		m_ushort;
		/// <summary>
		/// On little-endian hardware, m_ushort = 0x1234 reads back as _b0 = 0x34 and _b1 = 0x12.
		/// </summary>
		[FieldOffset(1)]	public byte			_b1;
		[FieldOffset(0)]	public byte			_b0;
	}

	// 4바이트 공용체
	[StructLayout(LayoutKind.Explicit, Size = 4)]
	public struct Union_4byte
	{
		[FieldOffset(0)]	public int			m_int;
		[FieldOffset(0)]	public uint			m_uint;
		/// <summary>
		/// Shares its bits with m_int. Writing 1.0f and reading m_uint gives the IEEE 754 pattern
		/// 0x3F800000.
		/// </summary>
		[FieldOffset(0)]	public float		m_float;
		[FieldOffset(2)]	public ushort		_s2;
		[FieldOffset(0)]	public ushort		_s0;
		[FieldOffset(3)]	public byte			_b3;
		[FieldOffset(2)]	public byte			_b2;
		[FieldOffset(1)]	public byte			_b1;
		[FieldOffset(0)]	public byte			_b0;
	}

	// 8바이트 공용체
	[StructLayout(LayoutKind.Explicit, Size = 8)]
	public struct Union_8byte
	{
		[FieldOffset(0)]	public long			m_long;
		[FieldOffset(0)]	public ulong		m_ulong;
		[FieldOffset(0)]	public double		m_double;
		[FieldOffset(4)]	public uint			_i4;
		[FieldOffset(0)]	public uint			_i0;
		[FieldOffset(6)]	public ushort		_s6;
		[FieldOffset(4)]	public ushort		_s4;
		[FieldOffset(2)]	public ushort		_s2;
		[FieldOffset(0)]	public ushort		_s0;
		[FieldOffset(7)]	public byte			_b7;
		[FieldOffset(6)]	public byte			_b6;
		[FieldOffset(5)]	public byte			_b5;
		[FieldOffset(4)]	public byte			_b4;
		[FieldOffset(3)]	public byte			_b3;
		[FieldOffset(2)]	public byte			_b2;
		[FieldOffset(1)]	public byte			_b1;
		[FieldOffset(0)]	public byte			_b0;
	}
}
