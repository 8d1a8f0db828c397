namespace Zentevik.LanmeBex.DataSDK.IrDA
{
	/// <summary>
	/// The 4-byte address of an IrDA device; all zero (the default) names no particular device.
	/// Two ids are equal when their bytes are.
	/// </summary>
	public class IrDADeviceID
	{
		public const int Length = 4;

		private byte[] mID;

		public IrDADeviceID()
		{
			mID = new byte[Length];
		}

		public IrDADeviceID(byte[] id)
		{
			mID = (byte[])id.Clone();
		}

		public byte[] ID
		{
			get
			{
				return (byte[])mID.Clone();
			}
		}

		public override bool Equals(object obj)
		{
			IrDADeviceID other = obj as IrDADeviceID;
			if (other == null || other.mID.Length != mID.Length)
			{
				return false;
			}

			for (int i = 0; i < mID.Length; i++)
			{
				if (mID[i] != other.mID[i])
				{
					return false;
				}
			}
			return true;
		}

		public override int GetHashCode()
		{
			int hash = 0;
			foreach (byte b in mID)
			{
				hash = (hash << 8) ^ b;
			}
			return hash;
		}

		public override string ToString()
		{
			return System.BitConverter.ToString(mID);
		}
	}
}
