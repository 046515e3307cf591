/*
 * Displays the arena result. Static fields hold the arena name, four kill counts, the arena points
 * and the rubit reward, and they are read again on each enable. Awake looks up the seven labels
 * once by child name. Each OnEnable ends the dungeon objects, clears the monster image cache and
 * writes every static value into its label.
 */
using UnityEngine;

public class UIDungeonResultArena : MonoBehaviour
{
    /// <summary>
    /// Static so the values can be set while this page is inactive, then shown on the next enable.
    /// </summary>
    public static string arenaName;
    public static int killGrade1;
    public static int killGrade2;
    public static int killGrade3;
    public static int killGrade4;
    public static int gainedPoint;       // 아레나 포인트
    public static int gainedRubit;       // 보상 다이아몬드

    private UILabel labelTitle;
    private UILabel labelGrade1;
    private UILabel labelGrade2;
    private UILabel labelGrade3;
    private UILabel labelGrade4;
    private UILabel labelGainedPoint;
    private UILabel labelGainedRubit;

    void Awake()
    {
        // Child names must match these strings. Monster0 to Monster3 hold grades 1 to 4.
        labelTitle       = DSUtil.FindChild<UILabel>(gameObject, "MainTitle");
        labelGrade1      = DSUtil.FindChild<UILabel>(gameObject, "Monster0");
        labelGrade2      = DSUtil.FindChild<UILabel>(gameObject, "Monster1");
        labelGrade3      = DSUtil.FindChild<UILabel>(gameObject, "Monster2");
        labelGrade4      = DSUtil.FindChild<UILabel>(gameObject, "Monster3");
        labelGainedPoint = DSUtil.FindChild<UILabel>(gameObject, "GainedPoint");
        labelGainedRubit = DSUtil.FindChild<UILabel>(gameObject, "GainedRubit");
    }

    void OnEnable()
    {
        if (Dungeon.Instance != null)
        {
            Dungeon.Instance.EndDungeonObj();
            //몬스터 이미지 캐시 정리, 캐시때문에 이미지가 잘못 표시되는 버그
            ResourceMgr.Instance.ClearCaching(ResourceType.MONSTER_IMAGE);
        }

        UILabelFormat.Format(labelTitle, arenaName);
        UILabelFormat.Format(labelGrade1, killGrade1);
        UILabelFormat.Format(labelGrade2, killGrade2);
        UILabelFormat.Format(labelGrade3, killGrade3);
        UILabelFormat.Format(labelGrade4, killGrade4);
        UILabelFormat.Format(labelGainedPoint, gainedPoint);
        UILabelFormat.Format(labelGainedRubit, gainedRubit);
    }
}
