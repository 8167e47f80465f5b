/*
 * Binary message for local multiplayer and replays. The bytes are the int Id followed by the
 * values in the order they were written: int/float 4 bytes, long 8, bool and byte 1, string as a
 * length-prefixed UTF-8 string, an array as its length (-1 for null) and its items, a list of
 * packages as its count and each package's length and bytes. Values are read back in the same
 * order with the same types.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

public class BRALEFEN_NetworkPackage
{
	private int _Id;
	private MemoryStream _Data = new MemoryStream();
	private int _ReadPosition = 0;

	public BRALEFEN_NetworkPackage(int id)
	{
		_Id = id;
		Writer.Write(id);
	}

	public BRALEFEN_NetworkPackage(byte[] data)
	{
		_Data.Write(data, 0, data.Length);
		_Id = ReadValue<int>();
	}

	public int Id
	{
		get
		{
			return _Id;
		}
	}

	public byte[] GetBytes()
	{
		return _Data.ToArray();
	}

	/// <summary>
	/// Drops every written value and keeps the Id, so a package can be built again.
	/// </summary>
	protected void Clear()
	{
		_Data.SetLength(0);
		Writer.Write(_Id);
		_ReadPosition = 4;
	}

	public void WriteValue(object value)
	{
		BinaryWriter writer = Writer;

		if (value is int) writer.Write((int)value);
		else if (value is string) writer.Write((string)value);
		else if (value is bool) writer.Write((bool)value);
		else if (value is float) writer.Write((float)value);
		else if (value is long) writer.Write((long)value);
		else if (value is byte) writer.Write((byte)value);
		else throw new ArgumentException("BRALEFEN_NetworkPackage can't write " + (value == null ? "null" : value.GetType().Name));
	}

	public T ReadValue<T>()
	{
		BinaryReader reader = Reader;
		object value;
		Type type = typeof(T);

		if (type == typeof(int)) value = reader.ReadInt32();
		else if (type == typeof(string)) value = reader.ReadString();
		else if (type == typeof(bool)) value = reader.ReadBoolean();
		else if (type == typeof(float)) value = reader.ReadSingle();
		else if (type == typeof(long)) value = reader.ReadInt64();
		else if (type == typeof(byte)) value = reader.ReadByte();
		else throw new ArgumentException("BRALEFEN_NetworkPackage can't read " + type.Name);

		_ReadPosition = (int)_Data.Position;
		return (T)value;
	}

	public void WriteArray<T>(T[] array)
	{
		if (array == null)
		{
			WriteValue(-1);
			return;
		}

		WriteValue(array.Length);
		foreach (T item in array)
		{
			WriteValue(item);
		}
	}

	public T[] ReadArray<T>()
	{
		int length = ReadValue<int>();
		if (length < 0)
		{
			return null;
		}

		T[] array = new T[length];
		for (int i = 0; i < length; i++)
		{
			array[i] = ReadValue<T>();
		}
		return array;
	}

	public void WriteList<T>(List<T> list) where T : BRALEFEN_NetworkPackage
	{
		WriteValue(list.Count);
		foreach (T package in list)
		{
			byte[] bytes = package.GetBytes();
			WriteValue(bytes.Length);
			Writer.Write(bytes);
		}
	}

	/// <summary>
	/// Each package is rebuilt through T's (byte[]) constructor.
	/// </summary>
	public List<T> ReadList<T>() where T : BRALEFEN_NetworkPackage
	{
		int count = ReadValue<int>();
		List<T> list = new List<T>();
		for (int i = 0; i < count; i++)
		{
			int length = ReadValue<int>();
			byte[] bytes = Reader.ReadBytes(length);
			_ReadPosition = (int)_Data.Position;
			list.Add((T)Activator.CreateInstance(typeof(T), new object[] { bytes }));
		}
		return list;
	}

	private BinaryWriter Writer
	{
		get
		{
			_Data.Position = _Data.Length;
			return new BinaryWriter(_Data, Encoding.UTF8, true);
		}
	}

	private BinaryReader Reader
	{
		get
		{
			_Data.Position = _ReadPosition;
			return new BinaryReader(_Data, Encoding.UTF8, true);
		}
	}
}
