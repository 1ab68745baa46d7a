namespace MelraVex.Hardware.Common
{
	/// <summary>
	/// Токен, позволяющий создавать read-only коллекции при клонировании (<see cref="ICloneable{T}.Clone(ReadOnlyToken)"/>).
	/// </summary>
	public class ReadOnlyToken
	{
	}
}
