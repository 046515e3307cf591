/*
 * Plays the gacha result movie, then reveals the stored results one at a time, waiting for a click
 * between them, and pops the page after the last one. OnEnable stops any leftover coroutines,
 * starts loading two cut-in portraits and starts Run. Run plays the movie and waits for both
 * portraits. When a pet above grade 4 was drawn, it may play a cut-in. It then calls
 * ShowNextResultOrEndMovie until m_decided is set. currentResult indexes
 * UIUseTokenEnter.resultItemList, which the entry page fills before pushing this page.
 */
using System.Collections;
using UnityEngine;
using DS_ServerClient;

public class UIUseTokenMovie : MonoBehaviour {
	public AudioClip startSound ; 
	public AudioClip normalResultSound ;
	public AudioClip successResultSound ;

	public MovieController movieController;
    
	public UITexture resultText;
	public UITexture resultImage ; 

	/// <summary>
	/// Slot 0 serves items and grade-1 pets, and a pet of grade g uses slot g - 1. Grades 1 to 6
	/// fit these six slots.
	/// </summary>
	public UnityEngine.Texture[] m_gachatext = new UnityEngine.Texture[6];
	/// <summary>
	/// A pet of grade g shows the first g stars.
	/// </summary>
	public UnityEngine.GameObject[] m_gradestar = new UnityEngine.GameObject[6];

	public UIItemBar resultItemBar ;
	public UIPetBar resultPetBar ;
	public GameObject resultRoot ;

    
    private int currentResult = 0;
    /// <summary>
    /// Set once a result is requested after the last one, which ends Run's loop.
    /// </summary>
    private bool m_decided = false;
    /// <summary>
    /// OnClick sets this, and Run clears it after each reveal and then waits for it.
    /// </summary>
    private bool m_clicked = false;

    private Texture m_frayjacut = null;
    private Texture m_medeacut = null;
    private GameObject m_cutinprefab = null;
    public GameObject m_cutinroot = null;

    public float volume = 1f;
    public float pitch = 1f;

    private void OnEnable() {
        m_frayjacut = null;
        m_medeacut = null;
        m_decided = false;
        // Stopping coroutines first keeps a run from an earlier enable from overlapping the new
        // one.
        StopAllCoroutines();
        StartCoroutine(ResourceMgr.Instance.LoadData(ResourceType.MONSTER_IMAGE, "0010IMAGE_R2_FREYJA_01_CUT", (x) => { m_frayjacut = x as Texture; }));
        StartCoroutine(ResourceMgr.Instance.LoadData(ResourceType.MONSTER_IMAGE, "0001IMAGE_R2_MEDEA_01_CUT", (x) => { m_medeacut = x as Texture; }));
        StartCoroutine(Run());
    }

    private void OnDisable() {
        movieController.gameObject.SetActive(false);
    }

    IEnumerator Run() {
        currentResult = 0;
        resultRoot.gameObject.SetActive(false);
        movieController.gameObject.SetActive(true);
        NGUITools.PlaySound(this.startSound, volume, pitch);
        movieController.gameObject.SetActive(true);

        yield return StartCoroutine(movieController.PlayUseTokenMovie(7));
        while(m_frayjacut == null || m_medeacut == null) yield return null;
        // Finds the highest pet grade among the results. Items and pets missing from the table are
        // ignored.
        var highestgrade = 0;
        foreach(var result in UIUseTokenEnter.resultItemList) {
            if(result.Type == DropItemType.PET) {
                var pettabledata = DSTableDB.Pet.SelectByID(result.Id);
                if(pettabledata.Count < 1) continue; // 펫 테이블 pk 위반
                if((int)pettabledata[0].GRADE > highestgrade) highestgrade = (int)pettabledata[0].GRADE;
            }
        }
        // A cut-in needs a grade above 4 and then plays four times in five, since Random.Range
        // over 0..4 is below 4 for four values. Half of those also play the first effect with a
        // 0.8 second pause.
        if(highestgrade > 4 && Random.Range(0, 5) < 4) {
            if(Random.Range(0, 2) == 0) {
                DSUtil.AddEffect(m_cutinroot, "0001FX_CUT_IN_GACHA_001");
                yield return new WaitForSeconds(0.8f);
            }
            // The prefab is loaded once and kept for later runs.
            if(m_cutinprefab == null) m_cutinprefab = ResourceMgr.Instance.LoadData("0001FX_CUT_IN_GACHA_002", ResourceType.FX) as GameObject;
            if(m_cutinprefab != null) {
                var cutin = (GameObject)Instantiate(m_cutinprefab);
                cutin.transform.parent = m_cutinroot.transform;
                cutin.transform.localScale = Vector3.one;
                // Grade 5 uses m_medeacut, and higher grades use m_frayjacut.
                cutin.GetComponent<EffectCutIn>().SetTexture(highestgrade == 5 ? m_medeacut : m_frayjacut, 1f);
                cutin.transform.localPosition = new Vector3(0f, 0f, -100f);
            }
            // This 1.7 second wait happens even when the prefab failed to load.
            yield return new WaitForSeconds(1.7f);
        }
        // Each pass shows one result and then waits for a click. The loop condition is checked
        // only after that wait, so the pass that pops the page still waits for a click before the
        // loop exits.
        while(!m_decided) {
            yield return StartCoroutine(ShowNextResultOrEndMovie());

            m_clicked = false;
            while(!m_clicked)
                yield return null;
        }
    }

    IEnumerator ShowNextResultOrEndMovie() {
        // With an empty result list, the first call pops the page at once.
        if(currentResult >= UIUseTokenEnter.resultItemList.Count) {
            if(m_decided) yield break;

            m_decided = true;
            GALRALIX.UI.PopPage();
            yield break;
        }
        // Tweeners are reset and all parts hidden before the next result is set up, so nothing
        // from the previous result stays visible.
        ResetTweeners(resultImage.gameObject);
        ResetTweeners(resultText.gameObject);
        resultItemBar.gameObject.SetActive(false);
        resultPetBar.gameObject.SetActive(false);
        resultImage.gameObject.SetActive(false);
        resultText.gameObject.SetActive(false);
        for(int i = 0; i < 6; ++i) m_gradestar[i].SetActive(false);
        var result = UIUseTokenEnter.resultItemList[currentResult];
        // The index moves forward before display, so the next call shows the following entry.
        ++currentResult;
        movieController.PlayUseTokenResult();
        resultRoot.gameObject.SetActive(true);
        if(result.Type == DropItemType.ITEM) {
            PlayResultSound();
            resultItemBar.gameObject.SetActive(true);
            ItemData item = ItemData.CreateItem(result.Id, 0, 1, 0, 1);
            // The item is built with fixed arguments, and its amount is then taken from the drop.
            item.Amount = result.Amount;
            resultItemBar.SetItemData(item, true);
            resultImage.gameObject.SetActive(true);
            ResetTweeners(resultImage.gameObject);
            Texture texture = ResourceMgr.Instance.LoadData(item.IconName, ResourceType.ITEM_ICON) as Texture;
            if(texture) {
                resultImage.mainTexture = texture;
                resultImage.MakePixelPerfect();
                resultImage.MarkAsChanged();
            }
            resultText.gameObject.SetActive(true);
            ResetTweeners(resultText.gameObject);
            resultText.mainTexture = m_gachatext[0];
            resultText.MakePixelPerfect();
            resultText.MarkAsChanged();
        } else if(result.Type == DropItemType.PET) {
            var pet = PetData.Create(result.Id);
            resultPetBar.gameObject.SetActive(true);
            PlayResultSound();
            resultPetBar.SetPetData(pet);
            resultPetBar.m_nameroot.SetActive(true);
            resultImage.gameObject.SetActive(true);
            ResetTweeners(resultImage.gameObject);
            // The pet image comes from the bundle cache that the entry page filled. If it isn't
            // there, the previous texture stays on screen.
            Texture texture = ResourceMgr.Instance.GetCachingBundleData(ResourceType.MONSTER_IMAGE, pet.Texture) as Texture;
            if(texture) {
                resultImage.mainTexture = texture;
                resultImage.MakePixelPerfect();
                resultImage.MarkAsChanged();
            }
            resultText.gameObject.SetActive(true);
            ResetTweeners(resultText.gameObject);
            resultText.mainTexture = m_gachatext[(int)pet.m_grade - 1];
            resultText.MakePixelPerfect();
            resultText.MarkAsChanged();
            // For example, grade 3 turns on stars 0 to 2.
            for(int i = 0; i < 6; ++i) m_gradestar[i].SetActive(i < (int)pet.m_grade);
        }
    }

    static void ResetTweeners(GameObject go) {
        // The true argument includes inactive children, so tweeners on hidden objects are reset
        // too.
        UITweener[] tweeners = go.GetComponentsInChildren<UITweener>(true);
        foreach(var tweener in tweeners) {
            tweener.enabled = true;
            tweener.ResetToBeginning();
        }
    }

    void PlayResultSound() {
        // Premium draws play the success sound, and normal draws play the normal one.
        if(UIUseToken.type == UIUseToken.Type.NORMAL) NGUITools.PlaySound(this.normalResultSound, volume, pitch);
        else NGUITools.PlaySound(this.successResultSound, volume, pitch);
    }

    private void OnClick() {
        // This only raises the flag, and Run's wait loop consumes it.
        m_clicked = true;
    }
}
