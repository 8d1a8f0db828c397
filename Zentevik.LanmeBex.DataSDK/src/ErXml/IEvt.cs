/*
 * Collects the params of one event: flags, measurements, readings, named values and kept params.
 */
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.ErXml
{
	public interface IEvt
	{
		void Add(string flag);
		void Add(IMeasurement m);
		void Add(IBP3 bp3);
		void Add<T>(string name, T value);
		void Add(SerializationPassThruEventParams pass_thru_params);
	}
}
