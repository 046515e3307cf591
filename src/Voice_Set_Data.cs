/*
 * Holds one row of a voice table, filled by Load, which reads every column of the given row by
 * name. Each _RATE column is parsed as an integer, and each text column is kept as GetData returns
 * it. Most events pair a rate with a text field of the same base name. Events with numbered
 * variants have one rate field per variant and keep their texts in fixed-size arrays, which are
 * the only fields set up at construction.
 */
using UnityEngine;
using System;

public class Voice_Set_Data
{
	/// <summary>
	/// Row key, read from the ID column and converted to DSInt from the parsed int.
	/// </summary>
	public DSInt ID;                
	/// <summary>
	/// Upper-cased on load, so comparisons against it need upper-case text.
	/// </summary>
	public string NAME;
	public string DESC;
	/// <summary>
	/// Rate columns are stored as DSInt by casting the parsed int; text columns are stored exactly
	/// as GetData returns them.
	/// </summary>
	public DSInt INCOMING_RATE;                
	public string INCOMING;
	public DSInt SKIP_RATE;                
	public string SKIP;
	/// <summary>
	/// RECALLTOWN has only numbered variants: these two rates pair with RECALLTOWN_[0] and
	/// RECALLTOWN_[1], and there is no unnumbered rate or text.
	/// </summary>
	public DSInt RECALLTOWN_01_RATE;                
	public DSInt RECALLTOWN_02_RATE;                
	public DSInt NORMALHIT_RATE;                
	public string NORMALHIT;
	public DSInt CRITICALHIT_RATE;                
	public string CRITICALHIT;
	public DSInt MAXHIT_RATE;                
	public string MAXHIT;
	public DSInt TRAPHIT_RATE;                
	public string TRAPHIT;
	/// <summary>
	/// The TRAPHIT_01 to _03 rates pair with TRAPHIT_[0] to [2], separate from the unnumbered
	/// TRAPHIT_RATE and TRAPHIT pair.
	/// </summary>
	public DSInt TRAPHIT_01_RATE;                
	public DSInt TRAPHIT_02_RATE;                
	public DSInt TRAPHIT_03_RATE;                
	public DSInt DOTHIT_RATE;                
	public string DOTHIT;
	public DSInt NORMALATTACK_RATE;                
	public string NORMALATTACK;
	public DSInt CRITICALATTACK_RATE;                
	public string CRITICALATTACK;
	public DSInt EVADE_RATE;                
	public string EVADE;
	public DSInt GUARD_RATE;                
	public string GUARD;
	/// <summary>
	/// Like RECALLTOWN, EVADETRAP exists only as three numbered variants, with texts in
	/// EVADETRAP_[0] to [2].
	/// </summary>
	public DSInt EVADETRAP_01_RATE;                
	public DSInt EVADETRAP_02_RATE;                
	public DSInt EVADETRAP_03_RATE;                
	public DSInt DEATH_RATE;                
	public string DEATH;
	public DSInt CRITICALDEATH_RATE;                
	public string CRITICALDEATH;
	public DSInt GAMEOVER_RATE;                
	public string GAMEOVER;
	public DSInt SHRINE_RATE;                
	public string SHRINE;
	public DSInt BATTLEWIN_RATE;                
	public string BATTLEWIN;
	public DSInt BATTLELOSE_RATE;                
	public string BATTLELOSE;
	public DSInt OPENBOX_RATE;                
	public string OPENBOX;
	public DSInt GAINREWARD_RATE;                
	public string GAINREWARD;
	public DSInt LEVELUP_RATE;                
	public string LEVELUP;
	/// <summary>
	/// REFINERESULT and GROWUPRESULT likewise have three numbered rates each and no unnumbered
	/// pair.
	/// </summary>
	public DSInt REFINERESULT_01_RATE;                
	public DSInt REFINERESULT_02_RATE;                
	public DSInt REFINERESULT_03_RATE;                
	public DSInt GROWUPRESULT_01_RATE;                
	public DSInt GROWUPRESULT_02_RATE;                
	public DSInt GROWUPRESULT_03_RATE;                
	public DSInt ENTERSTAGE_RATE;                
	public string ENTERSTAGE;
	public DSInt SPOTCLEAR_RATE;                
	public string SPOTCLEAR;
	public DSInt PETSELECT_RATE;                
	public string PETSELECT;
	public DSInt ATTACKSKILL_RATE;                
	public string ATTACKSKILL;
	public DSInt BUFFSKILL_RATE;                
	public string BUFFSKILL;
	/// <summary>
	/// The FRIEND_ skill entries are columns separate from ATTACKSKILL and BUFFSKILL, each with its
	/// own rate and text.
	/// </summary>
	public DSInt FRIEND_ATTACKSKILL_RATE;                
	public string FRIEND_ATTACKSKILL;
	public DSInt FRIEND_BUFFSKILL_RATE;                
	public string FRIEND_BUFFSKILL;
	/// <summary>
	/// Sizes match the numbered columns: two for RECALLTOWN and three for each of the others. The
	/// index is the column suffix minus one, e.g. TRAPHIT_02 goes to TRAPHIT_[1].
	/// </summary>
	public string[] RECALLTOWN_ = new string[2];
	public string[] TRAPHIT_ = new string[3];
	public string[] EVADETRAP_ = new string[3];
	public string[] REFINERESULT_ = new string[3];
	public string[] GROWUPRESULT_ = new string[3];


    /// <summary>
    /// Each int.Parse throws on a cell that is not a whole number, such as an empty one. One bad
    /// rate column therefore stops Load partway, with the fields read before it already
    /// overwritten.
    /// </summary>
    public void Load(DSTable table, int row)
    {
		// Each column is looked up by a name equal to its field name; the array texts use the
		// names with _01 to _03 suffixes.
		ID = (DSInt)int.Parse(table.GetData(row, "ID"));
		// ToUpper follows the current culture, so the stored NAME can differ between locales for
		// some letters.
		NAME = table.GetData(row, "NAME").ToUpper();
		DESC = table.GetData(row, "DESC");
		INCOMING_RATE = (DSInt)int.Parse(table.GetData(row, "INCOMING_RATE"));
		INCOMING = table.GetData(row, "INCOMING");
		SKIP_RATE = (DSInt)int.Parse(table.GetData(row, "SKIP_RATE"));
		SKIP = table.GetData(row, "SKIP");
		// Numbered rate columns are read here, while their matching texts are read into the arrays
		// at the end of Load.
		RECALLTOWN_01_RATE = (DSInt)int.Parse(table.GetData(row, "RECALLTOWN_01_RATE"));
		RECALLTOWN_02_RATE = (DSInt)int.Parse(table.GetData(row, "RECALLTOWN_02_RATE"));
		NORMALHIT_RATE = (DSInt)int.Parse(table.GetData(row, "NORMALHIT_RATE"));
		NORMALHIT = table.GetData(row, "NORMALHIT");
		CRITICALHIT_RATE = (DSInt)int.Parse(table.GetData(row, "CRITICALHIT_RATE"));
		CRITICALHIT = table.GetData(row, "CRITICALHIT");
		MAXHIT_RATE = (DSInt)int.Parse(table.GetData(row, "MAXHIT_RATE"));
		MAXHIT = table.GetData(row, "MAXHIT");
		TRAPHIT_RATE = (DSInt)int.Parse(table.GetData(row, "TRAPHIT_RATE"));
		TRAPHIT = table.GetData(row, "TRAPHIT");
		TRAPHIT_01_RATE = (DSInt)int.Parse(table.GetData(row, "TRAPHIT_01_RATE"));
		TRAPHIT_02_RATE = (DSInt)int.Parse(table.GetData(row, "TRAPHIT_02_RATE"));
		TRAPHIT_03_RATE = (DSInt)int.Parse(table.GetData(row, "TRAPHIT_03_RATE"));
		DOTHIT_RATE = (DSInt)int.Parse(table.GetData(row, "DOTHIT_RATE"));
		DOTHIT = table.GetData(row, "DOTHIT");
		NORMALATTACK_RATE = (DSInt)int.Parse(table.GetData(row, "NORMALATTACK_RATE"));
		NORMALATTACK = table.GetData(row, "NORMALATTACK");
		CRITICALATTACK_RATE = (DSInt)int.Parse(table.GetData(row, "CRITICALATTACK_RATE"));
		CRITICALATTACK = table.GetData(row, "CRITICALATTACK");
		EVADE_RATE = (DSInt)int.Parse(table.GetData(row, "EVADE_RATE"));
		EVADE = table.GetData(row, "EVADE");
		GUARD_RATE = (DSInt)int.Parse(table.GetData(row, "GUARD_RATE"));
		GUARD = table.GetData(row, "GUARD");
		EVADETRAP_01_RATE = (DSInt)int.Parse(table.GetData(row, "EVADETRAP_01_RATE"));
		EVADETRAP_02_RATE = (DSInt)int.Parse(table.GetData(row, "EVADETRAP_02_RATE"));
		EVADETRAP_03_RATE = (DSInt)int.Parse(table.GetData(row, "EVADETRAP_03_RATE"));
		DEATH_RATE = (DSInt)int.Parse(table.GetData(row, "DEATH_RATE"));
		DEATH = table.GetData(row, "DEATH");
		CRITICALDEATH_RATE = (DSInt)int.Parse(table.GetData(row, "CRITICALDEATH_RATE"));
		CRITICALDEATH = table.GetData(row, "CRITICALDEATH");
		GAMEOVER_RATE = (DSInt)int.Parse(table.GetData(row, "GAMEOVER_RATE"));
		GAMEOVER = table.GetData(row, "GAMEOVER");
		SHRINE_RATE = (DSInt)int.Parse(table.GetData(row, "SHRINE_RATE"));
		SHRINE = table.GetData(row, "SHRINE");
		BATTLEWIN_RATE = (DSInt)int.Parse(table.GetData(row, "BATTLEWIN_RATE"));
		BATTLEWIN = table.GetData(row, "BATTLEWIN");
		BATTLELOSE_RATE = (DSInt)int.Parse(table.GetData(row, "BATTLELOSE_RATE"));
		BATTLELOSE = table.GetData(row, "BATTLELOSE");
		OPENBOX_RATE = (DSInt)int.Parse(table.GetData(row, "OPENBOX_RATE"));
		OPENBOX = table.GetData(row, "OPENBOX");
		GAINREWARD_RATE = (DSInt)int.Parse(table.GetData(row, "GAINREWARD_RATE"));
		GAINREWARD = table.GetData(row, "GAINREWARD");
		LEVELUP_RATE = (DSInt)int.Parse(table.GetData(row, "LEVELUP_RATE"));
		LEVELUP = table.GetData(row, "LEVELUP");
		REFINERESULT_01_RATE = (DSInt)int.Parse(table.GetData(row, "REFINERESULT_01_RATE"));
		REFINERESULT_02_RATE = (DSInt)int.Parse(table.GetData(row, "REFINERESULT_02_RATE"));
		REFINERESULT_03_RATE = (DSInt)int.Parse(table.GetData(row, "REFINERESULT_03_RATE"));
		GROWUPRESULT_01_RATE = (DSInt)int.Parse(table.GetData(row, "GROWUPRESULT_01_RATE"));
		GROWUPRESULT_02_RATE = (DSInt)int.Parse(table.GetData(row, "GROWUPRESULT_02_RATE"));
		GROWUPRESULT_03_RATE = (DSInt)int.Parse(table.GetData(row, "GROWUPRESULT_03_RATE"));
		ENTERSTAGE_RATE = (DSInt)int.Parse(table.GetData(row, "ENTERSTAGE_RATE"));
		ENTERSTAGE = table.GetData(row, "ENTERSTAGE");
		SPOTCLEAR_RATE = (DSInt)int.Parse(table.GetData(row, "SPOTCLEAR_RATE"));
		SPOTCLEAR = table.GetData(row, "SPOTCLEAR");
		PETSELECT_RATE = (DSInt)int.Parse(table.GetData(row, "PETSELECT_RATE"));
		PETSELECT = table.GetData(row, "PETSELECT");
		ATTACKSKILL_RATE = (DSInt)int.Parse(table.GetData(row, "ATTACKSKILL_RATE"));
		ATTACKSKILL = table.GetData(row, "ATTACKSKILL");
		BUFFSKILL_RATE = (DSInt)int.Parse(table.GetData(row, "BUFFSKILL_RATE"));
		BUFFSKILL = table.GetData(row, "BUFFSKILL");
		FRIEND_ATTACKSKILL_RATE = (DSInt)int.Parse(table.GetData(row, "FRIEND_ATTACKSKILL_RATE"));
		FRIEND_ATTACKSKILL = table.GetData(row, "FRIEND_ATTACKSKILL");
		FRIEND_BUFFSKILL_RATE = (DSInt)int.Parse(table.GetData(row, "FRIEND_BUFFSKILL_RATE"));
		FRIEND_BUFFSKILL = table.GetData(row, "FRIEND_BUFFSKILL");
		// Array slots are written in place, so calling Load again on the same object replaces the
		// previous row's texts in these same arrays.
		RECALLTOWN_[0] = table.GetData(row, "RECALLTOWN_01");
		RECALLTOWN_[1] = table.GetData(row, "RECALLTOWN_02");
		TRAPHIT_[0] = table.GetData(row, "TRAPHIT_01");
		TRAPHIT_[1] = table.GetData(row, "TRAPHIT_02");
		TRAPHIT_[2] = table.GetData(row, "TRAPHIT_03");
		EVADETRAP_[0] = table.GetData(row, "EVADETRAP_01");
		EVADETRAP_[1] = table.GetData(row, "EVADETRAP_02");
		EVADETRAP_[2] = table.GetData(row, "EVADETRAP_03");
		REFINERESULT_[0] = table.GetData(row, "REFINERESULT_01");
		REFINERESULT_[1] = table.GetData(row, "REFINERESULT_02");
		REFINERESULT_[2] = table.GetData(row, "REFINERESULT_03");
		GROWUPRESULT_[0] = table.GetData(row, "GROWUPRESULT_01");
		GROWUPRESULT_[1] = table.GetData(row, "GROWUPRESULT_02");
		GROWUPRESULT_[2] = table.GetData(row, "GROWUPRESULT_03");
    }
};
