using Zentevik.LanmeBex.DataSDK.ErXml;

namespace Zentevik.LanmeBex.DataSDK.Impl {
	internal class
	  PatientAgeTypeEvent : PatientBoolInfoEvent, IPatientAgeTypeEvent
	  {
		  /// <summary>
		  /// Uses a fixed event type code.
		  /// </summary>
		  public
			PatientAgeTypeEvent(bool is_pediatric)
			: this(MonitorEventType.patientAgeType, is_pediatric) {
		  }
		  public
			PatientAgeTypeEvent(MonitorEventType ev_type,
									   bool is_pediatric)
			: base(ev_type, is_pediatric) {
		  }

		  //implement the bool property with a better interface name
		  public bool IsPediatric {
			  get { return this.IsTrue; }
		  }

		  /// <summary>
		  /// Writes base info first, then exactly one flag: ptPediatric when true, ptAdult
		  /// otherwise.
		  /// </summary>
		  public override void
			Serialize(IEvt evt) {
			  //add base info to the event
			  base.Serialize(evt);
			  //add the actual event info
			  evt.Add(this.IsPediatric  ? "ptPediatric"
					  : "ptAdult");
		  }
	  }
}
