/*
 * Lists the combine recipes of the type held in the static m_type and lets the player trade soul
 * stones for a pet reward. OnEnable builds one bar per matching table row. A click on a bar's icon
 * goes through OnClickIcon into the Receive coroutine, which checks stones, asks for confirmation,
 * sends a collection reward request and then refreshes every bar. The shared m_buttonsenabled flag
 * is cleared for the whole flow and set again on every exit path.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class UIPetCombine : MonoBehaviour {

    public UILabel m_title;
    public UIGridEx m_grid;
    public UIScrollView m_scrollview;
	public static int m_type = 1;

    private void OnEnable()
    {
        if(m_type == 1)
            m_title.text = DSUtil.OutputString("STR_UI_PET_BUNHAE_BUTTON2",StringTableType.UI);
		else if(m_type == 2)
            m_title.text = DSUtil.OutputString("STR_UI_PET_BUNHAE_BUTTON3",StringTableType.UI);
		else if(m_type == 3)
            m_title.text = DSUtil.OutputString("STR_UI_PET_BUNHAE_BUTTON4",StringTableType.UI);

        // The scroll view is reset both before the grid is cleared and after it is filled, so the
        // new rows start at the top.
        m_scrollview.ResetPosition();  
        m_grid.ClearItemsImmediate();

        List<Combine_Data> datalist = new List<Combine_Data>();
        foreach(KeyValuePair<int,Combine_Data> data in DSTableDB.Combine.rowsByID)
            if(data.Value.TYPE == m_type)
                datalist.Add(data.Value);

        // Rows are ordered by ascending INDEX; for rows with INDEX 3 and 1, the comparer returns
        // 2, which places the row with 1 first.
        datalist.Sort(delegate(Combine_Data x, Combine_Data y) {
			return x.INDEX - y.INDEX;
        });

        foreach(Combine_Data data in datalist)
        {
            UIPetCombineBar pc = m_grid.AddItem().GetComponent<UIPetCombineBar>();
            pc.SetData(data);
        }

        m_scrollview.ResetPosition();

    }

    /// <summary>
    /// Walks every bar in the grid so that stock counts and icon states follow the new soul stone
    /// totals after a combine.
    /// </summary>
    void UpdateUI()
    {
        for(int i=0; i<m_grid.GetItemCount(); ++i)
            m_grid.GetItem(i).GetComponent<UIPetCombineBar>().UpdateUI();
    }

    void OnClickIcon(GameObject gameobject)
    {
        if (GALRALIX.UI.IsButtonActive == false)
            return;
        if (GALRALIX.UI.m_buttonsenabled == false)
            return;
        if (DSSceneManager.Instance.IsTransition)
            return;

        // Buttons stay disabled from here until Receive finishes, so a second click cannot start a
        // parallel request; the missing-component path turns them back on at once.
        GALRALIX.UI.m_buttonsenabled = false;

        UIPetCombineIcon cur = gameobject.GetComponent<UIPetCombineIcon>();
        if (cur == null)
        {
            GALRALIX.UI.m_buttonsenabled = true;
            return;
        }

        if(cur.IsAvailable() == false)
        {
            GALRALIX.UI.ShowDialogVar(UIDialog.Type.OK, DSUtil.OutputString("STR_UI_PET_COMBINE_UNABLE",StringTableType.UI),true);
            GALRALIX.UI.m_buttonsenabled = true;
            return;
        }

        StartCoroutine(Receive(cur));
    }

	IEnumerator Receive(UIPetCombineIcon combineicon)
    {

#region Check Enough
        // Same test as IsAvailable, repeated here: the required count is BASE_COUNT[0], and the
        // stock is the soul stones of the recipe's GRADE.
        if (combineicon.m_collectiondata.BASE_COUNT[0] > PlayerData.Instance.SoulStoneAmount(combineicon.m_combinedata.GRADE))
        {
            GALRALIX.UI.m_buttonsenabled = true;            
            yield break;
        }
#endregion

        bool confirm = false;
        string str = DSUtil.OutputString("STR_UI_PET_COMBINE_CONFIRM",StringTableType.UI);
        string resultname = string.Empty;

        if (combineicon.m_collectiondata.RANDOM_RESULT == 1)
            resultname = DSUtil.OutputString(combineicon.m_collectiondata.RANDOM_STRING, StringTableType.NORMAL);
        else
            resultname = DSUtil.OutputString(DSTableDB.Pet.rowsByNAME[combineicon.m_collectiondata.RESULT].STRING_NAME, StringTableType.NORMAL);

		// The confirm string takes the grade as {0}, the stone count as {1} and the result name as
		// {2}. A random result uses RANDOM_STRING; otherwise it uses the result pet's name string.
		str = string.Format(str, combineicon.m_combinedata.GRADE, combineicon.m_collectiondata.BASE_COUNT[0], resultname);

        yield return StartCoroutine(GALRALIX.UI.ShowDialogVarAndWait(UIDialog.Type.YES_NO, str,true, delegate(bool x)
        {
            confirm = x;
        }));

        if (confirm == false)
        {
            GALRALIX.UI.m_buttonsenabled = true;
            yield break;
        }

        DS_ServerClient.CSPacket.RewardCollectionReqPacket req = new DS_ServerClient.CSPacket.RewardCollectionReqPacket();

        req.TableId = combineicon.m_collectiondata.ID;
        bool IsSuccess = false;

        req.InfoArr = UICollectionBar.GetCollectionInfo(combineicon.m_collectiondata.ID, ref IsSuccess);
        JObject jobj = null;
        yield return StartCoroutine(GALRALIX.Server.SendAndWait(req, delegate(JObject x)
        {
            jobj = (JObject)x;
        }));

        // On a failed send, this enables the buttons again and returns.
        if (jobj == null)
        {
            GALRALIX.UI.m_buttonsenabled = true;
            yield break;
        }
        
        DS_ServerClient.SCPacket.RewardCollectionRetPacket ans = jobj.ToObject<DS_ServerClient.SCPacket.RewardCollectionRetPacket>();

        // An error code shows the shared error message, while success shows the dropped item in
        // the reward dialog and plays a chest effect; both paths then refresh the bars.
        if(ans.Result != DS_ServerClient.ContentsErrorCode.SUCCESS)
            DSUtil.ShowShareErrorMessage(ans.Result);
        else
        {
            DS_ServerClient.DropItemExDesc dropitem = new DS_ServerClient.DropItemExDesc();
            dropitem.Id = ans.DropItem.Id;
            dropitem.Amount = ans.DropItem.Amount;
            dropitem.Type = ans.DropItem.Type;
            dropitem.Desc = string.Empty;

            UISystemPage.Instance.m_rewardinfodlg.ShowDialog(dropitem);

            DSUtil.AddEffect(gameObject, "Chest/FX_CHEST_02");
        }

        UpdateUI();

        GALRALIX.UI.m_buttonsenabled = true;
    }

}
