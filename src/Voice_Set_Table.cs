/// <summary>
/// Builds an in-memory set of Voice_Set_Data rows from a DSTable resource and searches it by linear
/// scans. Create loads the named resource through ResourceMgr.Instance, fills one Voice_Set_Data
/// per row via Load, and stores each in rowsByNAME under its NAME, keeping the first row when a
/// name repeats. Each SelectBy method walks every entry of rowsByNAME, compares the argument with
/// one field, or with one fixed slot of an array field, using ==, and returns a new list of the
/// matches. The dictionary is the only state: within this class only Create adds entries, and the
/// Select methods read it without changing it.
/// </summary>
public class Voice_Set_Table {
    /// <summary>
    /// Keyed by each row's NAME as set by Voice_Set_Data.Load, using the default ordinal comparer,
    /// so "Hero" and "hero" are separate keys. Because the field is public and mutable, callers can
    /// add entries whose key differs from the row's NAME. The Select methods never look at keys,
    /// only at the stored rows' fields, so such entries are matched on their fields alone.
    /// </summary>
    public System.Collections.Generic.Dictionary<string,Voice_Set_Data> rowsByNAME = new System.Collections.Generic.Dictionary<string, Voice_Set_Data>();
    /// <summary>
    /// Leaves rowsByNAME empty, so every SelectBy call on an instance built this way returns an
    /// empty list until entries are added.
    /// </summary>
    public Voice_Set_Table() { }
    /// <summary>
    /// Each call builds a separate table, so two calls with the same name give two independent
    /// dictionaries.
    /// </summary>
    public static Voice_Set_Table Create(string tableName)
    {
		// Created before any row is read. If loading throws partway through, the exception leaves
		// Create and the half-filled table never reaches the caller.
		Voice_Set_Table table = new Voice_Set_Table();
		// The as cast yields null when the loaded resource is not a DSTable, or when LoadData
		// returns null. The GetNumRows call just below then throws NullReferenceException, so a
		// missing or wrongly typed resource fails here rather than producing an empty table.
		DSTable data = ResourceMgr.Instance.LoadData(tableName, ResourceType.TABLE) as DSTable;
		// The row count is read once, before the loop. With zero rows the body never runs and an
		// empty table is returned.
		int num = data.GetNumRows();
		// Visits rows 0 through num-1 in source order. That order decides which of two rows with
		// the same name is kept.
		for (int i = 0; i < num; i++)	
		{
			// A fresh Voice_Set_Data for each row, so no two dictionary entries share one row
			// object.
			Voice_Set_Data rowData = new Voice_Set_Data();
			// Load fills the row from table row i. NAME must be set by it, because the key test
			// just below reads rowData.NAME.
			rowData.Load(data, i);
			// Duplicate names keep the first occurrence. For example, with rows 0 "A", 1 "B", 2
			// "A", row 2 fails this test and the table ends with two entries. The test also keeps
			// Dictionary.Add from throwing ArgumentException on a repeated key. A null NAME makes
			// ContainsKey throw ArgumentNullException.
			if (table.rowsByNAME.ContainsKey(rowData.NAME))
			{
				// A skipped duplicate is dropped entirely. No SelectBy method can find it, even
				// one matching a field where it differs from the row that was kept.
				continue;
			}
			// Cannot throw for a repeated key because of the test above. For every entry added
			// here, the key is the same value as the stored row's NAME.
			table.rowsByNAME.Add(rowData.NAME, rowData);
		}
		// The table reflects the resource only as it was when loaded. Later changes reach a table
		// only through a new Create call.
		return table;
    }
	/// <summary>
	/// Full scan, O(n) per call, comparing each row's ID with the argument. ID is not the
	/// dictionary key, so several rows can share one and all of them come back. For example, rows
	/// with ID 7, 3 and 7 give a two-element list for SelectByID(7).
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByID(int val)
	{
        // A new list per call, so adding to or clearing the result leaves rowsByNAME unchanged.
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        // Results come in Dictionary enumeration order, which .NET does not promise to match
        // insertion order or the source table's row order.
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.ID)
            {
                // Each dictionary entry is visited once, so no row appears twice in one result.
                ret.Add(data);
            }
        }
        // Returns an empty list, never null, when nothing matches, so callers can test Count
        // without a null check.
        return ret;
	}
	/// <summary>
	/// Scans every row even though NAME is the key. For entries built by Create the key equals NAME
	/// and keys are unique, so the result holds at most one row, and the same row can be read from
	/// rowsByNAME by key.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByNAME(string val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            // NAME is a string here, since it serves as a Dictionary<string, ...> key. The string
            // == compares content ordinally and case-sensitively, so SelectByNAME("abc") does not
            // match a row named "ABC". A null argument matches only rows whose NAME is null, and
            // Create cannot store such a row because ContainsKey rejects null.
            if(val == data.NAME)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// DESC is not unique, so every row with an equal description comes back.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByDESC(string val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            // Two nulls compare equal, and null against a non-null value compares unequal. So
            // SelectByDESC(null) returns exactly the rows whose DESC is null, without throwing.
            if(val == data.DESC)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Exact equality only, with no range or threshold. For example, SelectByINCOMING_RATE(50) over
	/// rows holding 50, 49 and 51 returns just the first.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByINCOMING_RATE(int val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.INCOMING_RATE)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Filters on INCOMING alone. The row's INCOMING_RATE is a separate field and plays no part in
	/// this match.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByINCOMING(string val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.INCOMING)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Zero gets no special treatment: SelectBySKIP_RATE(0) returns every row whose SKIP_RATE is 0.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectBySKIP_RATE(int val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.SKIP_RATE)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Each call re-walks the whole dictionary, so several SelectBy calls cost one full scan each.
	/// For example, three calls on a 200-row table touch 600 entries.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectBySKIP(string val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.SKIP)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Reads the scalar field RECALLTOWN_01_RATE. The string lookup SelectByRECALLTOWN_01 further
	/// down reads element 0 of the RECALLTOWN_ array instead.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByRECALLTOWN_01_RATE(int val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.RECALLTOWN_01_RATE)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Reads RECALLTOWN_02_RATE. Its string counterpart, SelectByRECALLTOWN_02, reads RECALLTOWN_
	/// element 1.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByRECALLTOWN_02_RATE(int val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.RECALLTOWN_02_RATE)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Negative arguments are compared as given, so SelectByNORMALHIT_RATE(-1) matches only rows
	/// whose field equals -1.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByNORMALHIT_RATE(int val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.NORMALHIT_RATE)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Matches the whole value only. There is no prefix, substring or wildcard matching, so a
	/// partial value returns nothing.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByNORMALHIT(string val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.NORMALHIT)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// No method here filters on two fields at once. To narrow results, run one SelectBy and then
	/// test the other field on each returned row, for example SelectByCRITICALHIT_RATE(20) followed
	/// by a CRITICALHIT check.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByCRITICALHIT_RATE(int val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.CRITICALHIT_RATE)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// An empty result can mean either that no row matches or that the table is empty. Where the
	/// difference matters, check rowsByNAME.Count.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByCRITICALHIT(string val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.CRITICALHIT)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Reads each stored row's field on every call, so an entry changed or replaced in rowsByNAME
	/// after Create is matched on its current value.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByMAXHIT_RATE(int val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.MAXHIT_RATE)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// The foreach throws InvalidOperationException if rowsByNAME changes while the scan runs. Add
	/// or remove entries only between calls.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByMAXHIT(string val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.MAXHIT)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Matches the single TRAPHIT_RATE field. TRAPHIT_01_RATE to TRAPHIT_03_RATE are distinct
	/// fields with their own methods below, so a value stored only in one of them is not found
	/// here.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByTRAPHIT_RATE(int val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.TRAPHIT_RATE)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Reads the scalar TRAPHIT field, not the TRAPHIT_ array used by SelectByTRAPHIT_01 through
	/// _03. The two names differ only by the trailing underscore.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByTRAPHIT(string val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.TRAPHIT)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Numbered rate fields keep 01 to 03 in their names. The numbered string lookups instead index
	/// one array from 0 to 2, so the _01 string lookup reads TRAPHIT_[0].
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByTRAPHIT_01_RATE(int val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.TRAPHIT_01_RATE)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Tests TRAPHIT_02_RATE only. A row can match here and still be absent from the _01 and _03
	/// results for the same argument.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByTRAPHIT_02_RATE(int val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.TRAPHIT_02_RATE)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// For example, rows with TRAPHIT_03_RATE 5, 5 and 0 give two rows for argument 5 and one for
	/// argument 0.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByTRAPHIT_03_RATE(int val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.TRAPHIT_03_RATE)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Pure comparison with no arithmetic, so extreme arguments such as int.MaxValue cannot
	/// overflow. They match only rows that hold that exact value.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByDOTHIT_RATE(int val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.DOTHIT_RATE)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Scans past the first match to the end of the dictionary, because several rows may hold the
	/// same DOTHIT.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByDOTHIT(string val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.DOTHIT)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// For example, rows A, B and C with NORMALATTACK_RATE 10, 10 and 40 give A and B, in
	/// enumeration order, for argument 10, and an empty list for 25.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByNORMALATTACK_RATE(int val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.NORMALATTACK_RATE)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// No trimming or case folding is applied, so the argument must equal the value exactly as Load
	/// stored it.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByNORMALATTACK(string val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.NORMALATTACK)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Changes neither the rows nor the dictionary, so repeated calls with one argument give equal
	/// results while rowsByNAME is unchanged.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByCRITICALATTACK_RATE(int val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.CRITICALATTACK_RATE)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Leading or trailing spaces count as part of the value. An argument that differs from the
	/// field only by a trailing space does not match.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByCRITICALATTACK(string val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.CRITICALATTACK)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// The number of rows with a given rate is the Count of this result, for example
	/// SelectByEVADE_RATE(5).Count. That still costs a full scan.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByEVADE_RATE(int val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.EVADE_RATE)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// A null EVADE in a row never matches a non-null argument, and the comparison raises no
	/// exception because == handles null on either side.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByEVADE(string val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.EVADE)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Time grows with rowsByNAME.Count. With 0 entries it returns at once with an empty list, and
	/// with 1000 it makes 1000 comparisons.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByGUARD_RATE(int val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.GUARD_RATE)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Tests GUARD alone. GUARD_RATE on the same row is not consulted.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByGUARD(string val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.GUARD)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// The scalar name carries 01, while SelectByEVADETRAP_01 reads slot 0 of the EVADETRAP_ array.
	/// The two numbering schemes are offset by one.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByEVADETRAP_01_RATE(int val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.EVADETRAP_01_RATE)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Second of three numbered rate fields. A match here says nothing about EVADETRAP_01_RATE or
	/// EVADETRAP_03_RATE on the same row.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByEVADETRAP_02_RATE(int val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.EVADETRAP_02_RATE)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// For example, SelectByEVADETRAP_03_RATE(100) on rows holding 100, 0 and 100 returns two rows.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByEVADETRAP_03_RATE(int val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.EVADETRAP_03_RATE)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Count equals the number of stored rows with this DEATH_RATE. Rows dropped as duplicate names
	/// at load time are not counted, even if their value matched.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByDEATH_RATE(int val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.DEATH_RATE)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Returns rows only and not their keys. For Create-built entries the key is the row's NAME
	/// anyway.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByDEATH(string val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.DEATH)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Independent of DEATH_RATE, so a row can match here and not in SelectByDEATH_RATE for the
	/// same argument.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByCRITICALDEATH_RATE(int val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.CRITICALDEATH_RATE)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Filters on CRITICALDEATH alone. Its _RATE field is matched only by the method above.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByCRITICALDEATH(string val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.CRITICALDEATH)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// For example, four rows with GAMEOVER_RATE 0, 0, 0 and 25 give three rows for argument 0 and
	/// one for 25.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByGAMEOVER_RATE(int val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.GAMEOVER_RATE)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Reads GAMEOVER from each stored row at call time, so results follow any edits made to those
	/// rows after loading.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByGAMEOVER(string val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.GAMEOVER)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Equality only. Finding rows above a threshold means walking rowsByNAME.Values directly,
	/// since no method here compares with &lt; or &gt;.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectBySHRINE_RATE(int val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.SHRINE_RATE)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Matches the complete SHRINE value. An empty result also comes back when the dictionary has
	/// no entries.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectBySHRINE(string val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.SHRINE)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// For example, rows with BATTLEWIN_RATE 30, 70 and 30 give two rows for argument 30.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByBATTLEWIN_RATE(int val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.BATTLEWIN_RATE)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Each call allocates a new list even when nothing matches, so the caller owns the returned
	/// list outright.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByBATTLEWIN(string val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.BATTLEWIN)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Exact integer match. Rows with nearby values, such as 49 or 51 for an argument of 50, are
	/// not returned.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByBATTLELOSE_RATE(int val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.BATTLELOSE_RATE)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Looks at BATTLELOSE only. BATTLELOSE_RATE needs its own call above.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByBATTLELOSE(string val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.BATTLELOSE)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// For example, a table where no row has OPENBOX_RATE 15 returns an empty list for argument 15,
	/// not null.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByOPENBOX_RATE(int val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.OPENBOX_RATE)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Several rows may share an OPENBOX value, and all of them are returned.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByOPENBOX(string val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.OPENBOX)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Reads GAINREWARD_RATE at call time, so entries added to rowsByNAME after Create are included
	/// if they match.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByGAINREWARD_RATE(int val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.GAINREWARD_RATE)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Null and non-null never match each other. Only a null argument finds rows whose GAINREWARD
	/// is null.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByGAINREWARD(string val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.GAINREWARD)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// For example, rows with LEVELUP_RATE 1, 2 and 1 give two rows for argument 1 and one for
	/// argument 2.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByLEVELUP_RATE(int val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.LEVELUP_RATE)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Whole-value comparison only. There is no prefix search for LEVELUP.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByLEVELUP(string val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.LEVELUP)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Scalar field. SelectByREFINERESULT_01 below reads REFINERESULT_[0] instead of a field named
	/// with 01.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByREFINERESULT_01_RATE(int val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.REFINERESULT_01_RATE)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Matches only REFINERESULT_02_RATE. The _01 and _03 rates on the same row are ignored.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByREFINERESULT_02_RATE(int val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.REFINERESULT_02_RATE)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// For example, rows holding 0, 50 and 50 give two rows for argument 50.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByREFINERESULT_03_RATE(int val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.REFINERESULT_03_RATE)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// First of three numbered GROWUPRESULT rate fields, each searched by its own method with a
	/// full scan.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByGROWUPRESULT_01_RATE(int val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.GROWUPRESULT_01_RATE)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// A row appears here only when this one field equals the argument, whatever the other two
	/// GROWUPRESULT rates hold.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByGROWUPRESULT_02_RATE(int val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.GROWUPRESULT_02_RATE)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// For example, SelectByGROWUPRESULT_03_RATE(10) over 3 rows of which one holds 10 returns a
	/// one-element list.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByGROWUPRESULT_03_RATE(int val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.GROWUPRESULT_03_RATE)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Integer equality with no tolerance. Values just above or below the argument are left out.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByENTERSTAGE_RATE(int val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.ENTERSTAGE_RATE)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Filters on ENTERSTAGE alone. ENTERSTAGE_RATE is handled by the method above.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByENTERSTAGE(string val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.ENTERSTAGE)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// For example, rows with SPOTCLEAR_RATE 100, 100 and 100 all come back for argument 100.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectBySPOTCLEAR_RATE(int val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.SPOTCLEAR_RATE)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Matches the complete SPOTCLEAR value, with no case folding.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectBySPOTCLEAR(string val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.SPOTCLEAR)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Each call is a fresh full scan. Looking up several PETSELECT_RATE values means one pass per
	/// value.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByPETSELECT_RATE(int val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.PETSELECT_RATE)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Null handling matches the other string lookups: a null argument finds only rows whose
	/// PETSELECT is null.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByPETSELECT(string val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.PETSELECT)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// For example, rows with ATTACKSKILL_RATE 0, 20 and 40 give one row for each of those three
	/// arguments and none for 30.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByATTACKSKILL_RATE(int val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.ATTACKSKILL_RATE)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Several rows may share an ATTACKSKILL value, and all are returned.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByATTACKSKILL(string val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.ATTACKSKILL)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Tests BUFFSKILL_RATE only. A row's ATTACKSKILL_RATE plays no part.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByBUFFSKILL_RATE(int val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.BUFFSKILL_RATE)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// The returned list is separate from the dictionary, so removing items from it leaves the
	/// table intact.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByBUFFSKILL(string val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.BUFFSKILL)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Tests FRIEND_ATTACKSKILL_RATE, which is a different field from ATTACKSKILL_RATE. A value in
	/// one is not found by searching the other.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByFRIEND_ATTACKSKILL_RATE(int val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.FRIEND_ATTACKSKILL_RATE)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Exact match on FRIEND_ATTACKSKILL. Partial values return an empty list.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByFRIEND_ATTACKSKILL(string val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.FRIEND_ATTACKSKILL)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// For example, rows with FRIEND_BUFFSKILL_RATE 5 and 15 give one row each for arguments 5 and
	/// 15.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByFRIEND_BUFFSKILL_RATE(int val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.FRIEND_BUFFSKILL_RATE)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Filters on FRIEND_BUFFSKILL alone, independent of BUFFSKILL.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByFRIEND_BUFFSKILL(string val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            if(val == data.FRIEND_BUFFSKILL)
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Unlike the _RATE lookups, the numbered string lookups read a shared array: _01 maps to
	/// RECALLTOWN_[0] and _02 to RECALLTOWN_[1].
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByRECALLTOWN_01(string val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            // Indexing every row means each stored row needs a non-null RECALLTOWN_ with at least
            // one element. Otherwise NullReferenceException or IndexOutOfRangeException stops the
            // scan and no list is returned.
            if(val == data.RECALLTOWN_[0])
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Reads the second array slot, so each row's RECALLTOWN_ must hold at least two elements.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByRECALLTOWN_02(string val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            // Index 1, not 2: the _02 suffix counts from one, while the array counts from zero.
            if(val == data.RECALLTOWN_[1])
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// TRAPHIT_01 through _03 each test a single slot of the TRAPHIT_ array.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByTRAPHIT_01(string val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            // Only slot 0 is checked. A row holding [x, y, z] matches SelectByTRAPHIT_01(x) but
            // not SelectByTRAPHIT_01(y).
            if(val == data.TRAPHIT_[0])
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Second TRAPHIT_ slot. A value present only in slot 0 or slot 2 is not found here.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByTRAPHIT_02(string val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            // A row whose TRAPHIT_ has a single element throws IndexOutOfRangeException here, even
            // though SelectByTRAPHIT_01 handles that row.
            if(val == data.TRAPHIT_[1])
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Third TRAPHIT_ slot, tested on its own like the other two.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByTRAPHIT_03(string val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            // The highest TRAPHIT_ slot used. Every row needs at least three elements, and one
            // short row anywhere makes the whole call throw.
            if(val == data.TRAPHIT_[2])
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Finding a value in any of the three EVADETRAP_ slots takes three calls, and a row matching
	/// in several slots appears in several of the lists.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByEVADETRAP_01(string val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            // Slot 0 is compared with ==, so a null slot matches only a null argument.
            if(val == data.EVADETRAP_[0])
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Second slot of EVADETRAP_, independent of EVADETRAP_02_RATE.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByEVADETRAP_02(string val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            // Fixed index 1. The array's Length is never checked, so a shorter array raises an
            // exception instead of being skipped.
            if(val == data.EVADETRAP_[1])
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Third EVADETRAP_ slot.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByEVADETRAP_03(string val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            // Index 2 requires at least three EVADETRAP_ elements on every stored row, because the
            // scan always visits every entry.
            if(val == data.EVADETRAP_[2])
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// REFINERESULT_ slots 0 to 2 back the _01 to _03 string lookups, while the separate
	/// REFINERESULT_01_RATE to _03_RATE fields back the numeric ones above.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByREFINERESULT_01(string val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            // First REFINERESULT_ slot. A row whose array is null throws here rather than being
            // skipped.
            if(val == data.REFINERESULT_[0])
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Second REFINERESULT_ slot, searched with a full scan like the others.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByREFINERESULT_02(string val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            // Each row needs at least two REFINERESULT_ elements for this index to succeed.
            if(val == data.REFINERESULT_[1])
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Third REFINERESULT_ slot.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByREFINERESULT_03(string val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            // Index 2 needs three REFINERESULT_ elements per row. For example, a row with only two
            // elements makes this call throw IndexOutOfRangeException.
            if(val == data.REFINERESULT_[2])
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// GROWUPRESULT_ slots 0 to 2 back the _01 to _03 lookups, following the same zero-based
	/// mapping as the other array lookups.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByGROWUPRESULT_01(string val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            // Slot 0 of GROWUPRESULT_, compared to the argument with ==.
            if(val == data.GROWUPRESULT_[0])
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Second GROWUPRESULT_ slot. A match in slot 0 or 2 does not count here.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByGROWUPRESULT_02(string val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            // Fixed index 1, so every row's GROWUPRESULT_ needs at least two elements.
            if(val == data.GROWUPRESULT_[1])
            {
                ret.Add(data);
            }
        }
        return ret;
	}
	/// <summary>
	/// Third and last GROWUPRESULT_ slot.
	/// </summary>
	public System.Collections.Generic.List<Voice_Set_Data> SelectByGROWUPRESULT_03(string val)
	{
        System.Collections.Generic.List <Voice_Set_Data> ret = new System.Collections.Generic.List<Voice_Set_Data>(); 
        foreach(System.Collections.Generic.KeyValuePair<string,Voice_Set_Data> item in rowsByNAME)
        {
            Voice_Set_Data data = item.Value;
            // Index 2 requires three GROWUPRESULT_ elements on every stored row. A null array or a
            // shorter one throws before any list is returned.
            if(val == data.GROWUPRESULT_[2])
            {
                ret.Add(data);
            }
        }
        // An empty table or no match gives an empty list here as in every SelectBy method.
        return ret;
	}
}
