/*
 * Pet record with two copy methods: ShallowCopy is a memberwise copy returned as object, and
 * DeepCopy builds a new PetInfo field by field. Every member is a value type, so both copies end
 * up independent of the source.
 */
using System;

namespace DS_ServerClient
{
    /// <summary>
    /// Pet 정보 구조체
    /// </summary>
    public class PetInfo
    {
        public Int32 PetUID { get; set; }
        public Int32 PetTableID { get; set; }
        public byte Lv;
        public Int32 CurExp { get; set; }
        public byte Grade { get; set; }
        public byte TrainingStep { get; set; }


        public object ShallowCopy()
        {
            return this.MemberwiseClone();
        }

        public PetInfo DeepCopy()
        {
            return new PetInfo()
            {
                PetUID = PetUID,
                PetTableID = PetTableID,
                Lv = Lv,
                CurExp = CurExp,
                Grade = Grade,
                TrainingStep = TrainingStep,
            };
        }
    }
}
