using System.Collections.Generic;

namespace Zentevik.LanmeBex.DataSDK.ErXml
{
	/// <summary>
	/// The params of a read evt that an event keeps to write back unchanged, less those it writes
	/// itself.
	/// </summary>
	public class SerializationPassThruEventParams
	{
		private List<eventListEvtParam> mParams = new List<eventListEvtParam>();

		/// <summary>
		/// Keeps the params in their order; null adds none.
		/// </summary>
		public void Add(eventListEvtParam[] parameters)
		{
			if (parameters != null)
				mParams.AddRange(parameters);
		}

		/// <summary>
		/// Drops every param of the measurement's type.
		/// </summary>
		public void Remove(MeasurementType type)
		{
			string name = type.ToString();
			mParams.RemoveAll(p => p.type == name);
		}

		internal IEnumerable<eventListEvtParam> Params
		{
			get { return mParams; }
		}
	}
}
