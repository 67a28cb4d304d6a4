/*
 * Contract for objects that write themselves to and read themselves from binary streams.
 */
using System.IO;

public interface IFileData
{
	void WriteTo(BinaryWriter writer);

	void ReadFrom(BinaryReader reader);
}
