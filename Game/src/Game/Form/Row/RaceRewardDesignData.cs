/*
 * Turns one data row, given as a dictionary from column name to text, into typed public fields.
 * Besides id, the row holds base_amount and extra_amount, followed by twenty numbered slots. Each
 * slot is a ranks string, a jackpot_percent, an item_id and an item_amount that share one suffix
 * from 1 to 20. All of the work happens in the DetailParseDesignData override. It reads each
 * column through GetValueFromJsonRowData under a key spelled exactly like its field and stores the
 * result, and nothing here checks or links the values.
 */
using System;
using System.Collections.Generic;
using Game.Core.Form.Row;
using UnityEngine;

namespace Game.Form.Row
{
    /// <summary>
    /// Unity serializes the public fields of a class marked this way under their field names.
    /// Renaming a field therefore also changes its serialized name, separately from the column key
    /// string used when parsing.
    /// </summary>
    [Serializable]
    public class RaceRewardDesignData : DesignData
    {
        /// <summary>
        /// Kept as read; no relation between base_amount and extra_amount, such as one bounding the
        /// other, is enforced in this class.
        /// </summary>
        public int base_amount;
        public int extra_amount;
        /// <summary>
        /// First of twenty slots. ranks is kept as the raw column text; this class neither splits
        /// nor validates it, so its format is defined only by the code that reads the field.
        /// </summary>
        public string ranks1;
        /// <summary>
        /// An int with no range check here, so a value above 100 or below 0 is stored unchanged.
        /// </summary>
        public int jackpot_percent1;
        /// <summary>
        /// item_id and item_amount of the same slot go together; a slot whose item_id is 0 is not
        /// treated specially by this class.
        /// </summary>
        public int item_id1;
        public int item_amount1;
        /// <summary>
        /// Slot 2 repeats the four-field layout of slot 1 with suffix 2, and every slot through 20
        /// follows the same pattern. The slots are separate members rather than an array, so code
        /// reading them must name each suffix.
        /// </summary>
        public string ranks2;
        public int jackpot_percent2;
        public int item_id2;
        public int item_amount2;
        public string ranks3;
        public int jackpot_percent3;
        public int item_id3;
        public int item_amount3;
        public string ranks4;
        public int jackpot_percent4;
        public int item_id4;
        public int item_amount4;
        public string ranks5;
        public int jackpot_percent5;
        public int item_id5;
        public int item_amount5;
        public string ranks6;
        public int jackpot_percent6;
        public int item_id6;
        public int item_amount6;
        public string ranks7;
        public int jackpot_percent7;
        public int item_id7;
        public int item_amount7;
        public string ranks8;
        public int jackpot_percent8;
        public int item_id8;
        public int item_amount8;
        public string ranks9;
        public int jackpot_percent9;
        public int item_id9;
        public int item_amount9;
        /// <summary>
        /// Slot 10; the suffix is part of both the field name and the column key, so for this slot
        /// the keys are ranks10, jackpot_percent10, item_id10 and item_amount10.
        /// </summary>
        public string ranks10;
        public int jackpot_percent10;
        public int item_id10;
        public int item_amount10;
        public string ranks11;
        public int jackpot_percent11;
        public int item_id11;
        public int item_amount11;
        public string ranks12;
        public int jackpot_percent12;
        public int item_id12;
        public int item_amount12;
        public string ranks13;
        public int jackpot_percent13;
        public int item_id13;
        public int item_amount13;
        public string ranks14;
        public int jackpot_percent14;
        public int item_id14;
        public int item_amount14;
        public string ranks15;
        public int jackpot_percent15;
        public int item_id15;
        public int item_amount15;
        public string ranks16;
        public int jackpot_percent16;
        public int item_id16;
        public int item_amount16;
        public string ranks17;
        public int jackpot_percent17;
        public int item_id17;
        public int item_amount17;
        public string ranks18;
        public int jackpot_percent18;
        public int item_id18;
        public int item_amount18;
        public string ranks19;
        public int jackpot_percent19;
        public int item_id19;
        public int item_amount19;
        /// <summary>
        /// Slot 20 is the last one declared; a column such as ranks21 in the data would not be
        /// read, because the parse method only looks up the keys it names.
        /// </summary>
        public string ranks20;
        public int jackpot_percent20;
        public int item_id20;
        public int item_amount20;
        /// <summary>
        /// Assigns every field declared in this class, plus the inherited id, once each from the
        /// row dictionary; the result is this object's own state, not a return value.
        /// </summary>
        protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
        {
            // id is not declared in this class, so the assignment targets the member inherited
            // from DesignData.
            id = GetValueFromJsonRowData<int>(jsonRowData, "id", 0);
            // Numeric columns are read with the int type argument and 0 as the third argument,
            // while text columns below use string and string.Empty. Turning the column text into a
            // number is left to GetValueFromJsonRowData.
            base_amount = GetValueFromJsonRowData<int>(jsonRowData, "base_amount", 0);
            extra_amount = GetValueFromJsonRowData<int>(jsonRowData, "extra_amount", 0);
            // Worked example of the per-slot pattern: for slot 1 the four lookups use the keys
            // ranks1, jackpot_percent1, item_id1 and item_amount1. Each key must match the column
            // heading exactly, digit included, or this line reads a different column or none.
            ranks1 = GetValueFromJsonRowData<string>(jsonRowData, "ranks1", string.Empty);
            jackpot_percent1 = GetValueFromJsonRowData<int>(jsonRowData, "jackpot_percent1", 0);
            item_id1 = GetValueFromJsonRowData<int>(jsonRowData, "item_id1", 0);
            item_amount1 = GetValueFromJsonRowData<int>(jsonRowData, "item_amount1", 0);
            ranks2 = GetValueFromJsonRowData<string>(jsonRowData, "ranks2", string.Empty);
            jackpot_percent2 = GetValueFromJsonRowData<int>(jsonRowData, "jackpot_percent2", 0);
            item_id2 = GetValueFromJsonRowData<int>(jsonRowData, "item_id2", 0);
            item_amount2 = GetValueFromJsonRowData<int>(jsonRowData, "item_amount2", 0);
            ranks3 = GetValueFromJsonRowData<string>(jsonRowData, "ranks3", string.Empty);
            jackpot_percent3 = GetValueFromJsonRowData<int>(jsonRowData, "jackpot_percent3", 0);
            item_id3 = GetValueFromJsonRowData<int>(jsonRowData, "item_id3", 0);
            item_amount3 = GetValueFromJsonRowData<int>(jsonRowData, "item_amount3", 0);
            ranks4 = GetValueFromJsonRowData<string>(jsonRowData, "ranks4", string.Empty);
            jackpot_percent4 = GetValueFromJsonRowData<int>(jsonRowData, "jackpot_percent4", 0);
            item_id4 = GetValueFromJsonRowData<int>(jsonRowData, "item_id4", 0);
            item_amount4 = GetValueFromJsonRowData<int>(jsonRowData, "item_amount4", 0);
            ranks5 = GetValueFromJsonRowData<string>(jsonRowData, "ranks5", string.Empty);
            jackpot_percent5 = GetValueFromJsonRowData<int>(jsonRowData, "jackpot_percent5", 0);
            item_id5 = GetValueFromJsonRowData<int>(jsonRowData, "item_id5", 0);
            item_amount5 = GetValueFromJsonRowData<int>(jsonRowData, "item_amount5", 0);
            ranks6 = GetValueFromJsonRowData<string>(jsonRowData, "ranks6", string.Empty);
            jackpot_percent6 = GetValueFromJsonRowData<int>(jsonRowData, "jackpot_percent6", 0);
            item_id6 = GetValueFromJsonRowData<int>(jsonRowData, "item_id6", 0);
            item_amount6 = GetValueFromJsonRowData<int>(jsonRowData, "item_amount6", 0);
            ranks7 = GetValueFromJsonRowData<string>(jsonRowData, "ranks7", string.Empty);
            jackpot_percent7 = GetValueFromJsonRowData<int>(jsonRowData, "jackpot_percent7", 0);
            item_id7 = GetValueFromJsonRowData<int>(jsonRowData, "item_id7", 0);
            item_amount7 = GetValueFromJsonRowData<int>(jsonRowData, "item_amount7", 0);
            ranks8 = GetValueFromJsonRowData<string>(jsonRowData, "ranks8", string.Empty);
            jackpot_percent8 = GetValueFromJsonRowData<int>(jsonRowData, "jackpot_percent8", 0);
            item_id8 = GetValueFromJsonRowData<int>(jsonRowData, "item_id8", 0);
            item_amount8 = GetValueFromJsonRowData<int>(jsonRowData, "item_amount8", 0);
            ranks9 = GetValueFromJsonRowData<string>(jsonRowData, "ranks9", string.Empty);
            jackpot_percent9 = GetValueFromJsonRowData<int>(jsonRowData, "jackpot_percent9", 0);
            item_id9 = GetValueFromJsonRowData<int>(jsonRowData, "item_id9", 0);
            item_amount9 = GetValueFromJsonRowData<int>(jsonRowData, "item_amount9", 0);
            // Slot 10 onward uses two-digit suffixes; keys are plain string literals, so a slot is
            // found by exact text, not by any numeric pattern.
            ranks10 = GetValueFromJsonRowData<string>(jsonRowData, "ranks10", string.Empty);
            jackpot_percent10 = GetValueFromJsonRowData<int>(jsonRowData, "jackpot_percent10", 0);
            item_id10 = GetValueFromJsonRowData<int>(jsonRowData, "item_id10", 0);
            item_amount10 = GetValueFromJsonRowData<int>(jsonRowData, "item_amount10", 0);
            ranks11 = GetValueFromJsonRowData<string>(jsonRowData, "ranks11", string.Empty);
            jackpot_percent11 = GetValueFromJsonRowData<int>(jsonRowData, "jackpot_percent11", 0);
            item_id11 = GetValueFromJsonRowData<int>(jsonRowData, "item_id11", 0);
            item_amount11 = GetValueFromJsonRowData<int>(jsonRowData, "item_amount11", 0);
            ranks12 = GetValueFromJsonRowData<string>(jsonRowData, "ranks12", string.Empty);
            jackpot_percent12 = GetValueFromJsonRowData<int>(jsonRowData, "jackpot_percent12", 0);
            item_id12 = GetValueFromJsonRowData<int>(jsonRowData, "item_id12", 0);
            item_amount12 = GetValueFromJsonRowData<int>(jsonRowData, "item_amount12", 0);
            ranks13 = GetValueFromJsonRowData<string>(jsonRowData, "ranks13", string.Empty);
            jackpot_percent13 = GetValueFromJsonRowData<int>(jsonRowData, "jackpot_percent13", 0);
            item_id13 = GetValueFromJsonRowData<int>(jsonRowData, "item_id13", 0);
            item_amount13 = GetValueFromJsonRowData<int>(jsonRowData, "item_amount13", 0);
            ranks14 = GetValueFromJsonRowData<string>(jsonRowData, "ranks14", string.Empty);
            jackpot_percent14 = GetValueFromJsonRowData<int>(jsonRowData, "jackpot_percent14", 0);
            item_id14 = GetValueFromJsonRowData<int>(jsonRowData, "item_id14", 0);
            item_amount14 = GetValueFromJsonRowData<int>(jsonRowData, "item_amount14", 0);
            ranks15 = GetValueFromJsonRowData<string>(jsonRowData, "ranks15", string.Empty);
            jackpot_percent15 = GetValueFromJsonRowData<int>(jsonRowData, "jackpot_percent15", 0);
            item_id15 = GetValueFromJsonRowData<int>(jsonRowData, "item_id15", 0);
            item_amount15 = GetValueFromJsonRowData<int>(jsonRowData, "item_amount15", 0);
            ranks16 = GetValueFromJsonRowData<string>(jsonRowData, "ranks16", string.Empty);
            jackpot_percent16 = GetValueFromJsonRowData<int>(jsonRowData, "jackpot_percent16", 0);
            item_id16 = GetValueFromJsonRowData<int>(jsonRowData, "item_id16", 0);
            item_amount16 = GetValueFromJsonRowData<int>(jsonRowData, "item_amount16", 0);
            ranks17 = GetValueFromJsonRowData<string>(jsonRowData, "ranks17", string.Empty);
            jackpot_percent17 = GetValueFromJsonRowData<int>(jsonRowData, "jackpot_percent17", 0);
            item_id17 = GetValueFromJsonRowData<int>(jsonRowData, "item_id17", 0);
            item_amount17 = GetValueFromJsonRowData<int>(jsonRowData, "item_amount17", 0);
            ranks18 = GetValueFromJsonRowData<string>(jsonRowData, "ranks18", string.Empty);
            jackpot_percent18 = GetValueFromJsonRowData<int>(jsonRowData, "jackpot_percent18", 0);
            item_id18 = GetValueFromJsonRowData<int>(jsonRowData, "item_id18", 0);
            item_amount18 = GetValueFromJsonRowData<int>(jsonRowData, "item_amount18", 0);
            ranks19 = GetValueFromJsonRowData<string>(jsonRowData, "ranks19", string.Empty);
            jackpot_percent19 = GetValueFromJsonRowData<int>(jsonRowData, "jackpot_percent19", 0);
            item_id19 = GetValueFromJsonRowData<int>(jsonRowData, "item_id19", 0);
            item_amount19 = GetValueFromJsonRowData<int>(jsonRowData, "item_amount19", 0);
            // Last slot read. Adding a twenty-first slot needs four new fields above and four
            // matching lookups here; a field declared without its lookup keeps the value it had
            // before this method ran.
            ranks20 = GetValueFromJsonRowData<string>(jsonRowData, "ranks20", string.Empty);
            jackpot_percent20 = GetValueFromJsonRowData<int>(jsonRowData, "jackpot_percent20", 0);
            item_id20 = GetValueFromJsonRowData<int>(jsonRowData, "item_id20", 0);
            item_amount20 = GetValueFromJsonRowData<int>(jsonRowData, "item_amount20", 0);
        }
    }
}
