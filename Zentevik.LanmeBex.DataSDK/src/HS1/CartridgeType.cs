namespace Zentevik.LanmeBex.DataSDK.HS1
{
    /// <summary>
    /// Cartridge code of a cartridge record; 0 is no cartridge (lid open), so no member is 0.
    /// </summary>
    internal enum CartridgeType : ushort
    {
        CARTRIDGE_ADULT = 1,
        CARTRIDGE_PED = 2,
        CARTRIDGE_TRAINER_ADULT = 3,
        CARTRIDGE_TRAINER_PED = 4,
        CARTRIDGE_PARTIAL_ADULT = 5,
        CARTRIDGE_PARTIAL_PED = 6,
        CARTRIDGE_PEDS_KEY = 7,
        CARTRIDGE_TRAIN_AND_PED = 8,
    }
}
