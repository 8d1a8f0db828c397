using System;
using System.Collections.Generic;
using System.Globalization;
using Zentevik.LanmeBex.DataSDK.Impl;
using Zentevik.LanmeBex.DataSDK.Xml;

namespace Zentevik.LanmeBex.DataSDK.ErXml
{
	/// <summary>
	/// Builds the evt element of one event: its type and time, then a param for each Add.
	/// </summary>
	internal class Evt : IEvt
	{
		private eventListEvt mEvt = new eventListEvt();
		private List<eventListEvtParam> mParams = new List<eventListEvtParam>();

		public Evt(IMonitorEvent ev)
		{
			mEvt.type = XmlName(ev.TypeOfEvent.ToString());
			mEvt.time = ev.Milliseconds;
		}

		/// <summary>
		/// The evt with the params added so far.
		/// </summary>
		public eventListEvt Element
		{
			get
			{
				mEvt.param = mParams.Count == 0 ? null : mParams.ToArray();
				return mEvt;
			}
		}

		/// <summary>
		/// A name made an NCName: illegal characters dropped, "n" put before a leading non-letter.
		/// </summary>
		internal static string XmlName(string name)
		{
			return NCNameUtil.SqueezeIllegalCharsAndPrefixIff(name, "n");
		}

		#region IEvt Members

		public void Add(string flag)
		{
			mParams.Add(new eventListEvtParam { type = XmlName(flag) });
		}

		/// <summary>
		/// The unit is written when the measurement is a Measurement, which knows it.
		/// </summary>
		public void Add(IMeasurement m)
		{
			Measurement with_unit = m as Measurement;
			mParams.Add(new eventListEvtParam
				{
					type = m.TypeOfMeasurement.ToString(),
					value = m.DecimalValue.ToString(CultureInfo.InvariantCulture),
					unit = with_unit == null ? null : with_unit.Unit.ToString()
				});
		}

		/// <summary>
		/// IBP3 has no members to write, so the reading is written as its text.
		/// </summary>
		public void Add(IBP3 bp3)
		{
			Add("bp3", bp3.ToString());
		}

		public void Add<T>(string name, T value)
		{
			mParams.Add(new eventListEvtParam
				{
					type = XmlName(name),
					value = Convert.ToString(value, CultureInfo.InvariantCulture)
				});
		}

		public void Add(SerializationPassThruEventParams pass_thru_params)
		{
			mParams.AddRange(pass_thru_params.Params);
		}

		#endregion
	}
}
