/*
 * User profile with equipped items and pets, carried in raid packets such as the follower list and
 * the verify data. DeepCopy produces an object that shares no arrays or elements with the source.
 */
using System;

namespace DS_ServerClient
{
    public class SharedUserData
    {
        public Int64 UserId { get; set; }
        public String Name { get; set; }
        public Int32 CharId { get; set; }
        public Int16 Level { get; set; }
        public Int32 Tier { get; set; }

        public SharedItemData[] EquippedItemList;

        public PetInfo[] PetList;

        /// <summary>
        /// 딥카피를 만들어서 보낸다.
        /// </summary>
        public SharedUserData DeepCopy()
        {
            // Copies the scalar fields first; Name is a string, so sharing its reference cannot
            // let one copy change the other.
            SharedUserData m_copyData = new SharedUserData();

            m_copyData.UserId = UserId;
            m_copyData.Name = Name;
            m_copyData.Level = Level;
            m_copyData.Tier = Tier;
            m_copyData.CharId = CharId;

            // EquippedItemList and PetList must both be non-null, because their Length is read.
            // The copy keeps the same array length and leaves null slots null, so slot positions
            // survive: a three-slot list with slot 1 empty copies to three slots with slot 1 null.
            m_copyData.EquippedItemList = new SharedItemData[EquippedItemList.Length];
            for (int i = 0; i < EquippedItemList.Length; ++i)
            {
                if (EquippedItemList[i] != null)
                {
                    m_copyData.EquippedItemList[i] = EquippedItemList[i].DeepCopy();
                }
            }

            m_copyData.PetList = new PetInfo[PetList.Length];
            for (int i = 0; i < PetList.Length; ++i)
            {
                if (PetList[i] != null)
                {
                    m_copyData.PetList[i] = PetList[i].DeepCopy();
                }
            }

            return m_copyData;
        }
    }
}
