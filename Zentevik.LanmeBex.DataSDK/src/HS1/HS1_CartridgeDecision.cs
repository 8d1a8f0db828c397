using Zentevik.LanmeBex.DataSDK.Common;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
    /// <summary>
    /// Constructs from cartridge type detection event
    /// </summary>
    internal class HS1_CartridgeDecision : HS1_BaseStruct
    {
        /// <summary>
        /// what happened
        /// </summary>
        public readonly HS1EventTypes EventName;

        /// <summary>
        /// friendly cartridge type property
        /// </summary>
        public readonly CartridgeType Cartridge;


        /// <summary>
        /// whether or not lid is open: true ... open
        /// </summary>
        public readonly bool IsLidOpen;

        /// <summary>
        /// whether or not cartridge is valid for the purpose(training or clinical)
        /// </summary>
        public readonly bool IsValidCartridge;

        /// <summary>
        /// whether or not pediatric cartridge: true ... pediatric
        /// </summary>
        public readonly bool IsPediatric;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="ev_data">raw cdr data</param>
        public HS1_CartridgeDecision(byte[] ev_data)
        {
            // The record holds a 2-byte event name followed by a 2-byte cartridge code at offset
            // 2.
            CheckDataLength(4, ev_data);
            EventName = DecodeEventName(ev_data);
            int offset = 2;
            ushort cartridge_code = BigEndian.ToUInt16(ev_data, ref offset);
            Cartridge = (CartridgeType)cartridge_code;
            // A cartridge code of 0 is read as the lid being open. The code is also cast to
            // CartridgeType, and that cast still falls through to the invalid case below.
            IsLidOpen = cartridge_code == 0;
            // The adult and pediatric lists decide validity. Any code not listed, including 0 when
            // the lid is open, is invalid and not pediatric.
            switch (Cartridge)
            {
                case CartridgeType.CARTRIDGE_ADULT:
                case CartridgeType.CARTRIDGE_TRAINER_ADULT:
                case CartridgeType.CARTRIDGE_PARTIAL_ADULT:
                    IsValidCartridge = true;
                    IsPediatric = false;
                    break;
                case CartridgeType.CARTRIDGE_PED:
                case CartridgeType.CARTRIDGE_TRAINER_PED:
                case CartridgeType.CARTRIDGE_PARTIAL_PED:
                case CartridgeType.CARTRIDGE_PEDS_KEY:
                case CartridgeType.CARTRIDGE_TRAIN_AND_PED:
                    IsValidCartridge = true;
                    IsPediatric = true;
                    break;
                default:
                    IsValidCartridge = false;
                    IsPediatric = false;
                    break;
            }
        }
    }
}
