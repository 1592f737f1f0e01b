/*
 * Maps one table row, given as a dictionary of column keys to string cells, onto typed public
 * fields. The fields are background, icon, atlas and sprite names, six type columns, five stage
 * blocks and two text columns. DetailParseDesignData, the override of the DesignData hook, fills
 * every declared field and the inherited id. Each value comes from one GetValueFromJsonRowData
 * call with a literal key and the field's type as the generic argument. The fields keep whatever
 * those calls return, and nothing in this class combines or checks them afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Game.Core.Form;
using Game.Core.Form.Row;

namespace Game.Form.Row
{
	/// <summary>
	/// Serializable makes these public fields eligible for Unity's and .NET's field serializers, so
	/// their names and types become part of any serialized form of a row.
	/// </summary>
	[Serializable]
	public class EventStageAccumulateDesignData : DesignData
	{
        public string bgName;
        public string iconName;
        public string atlasName;
        public string spriteName;
        /// <summary>
        /// type1, type2, type5 and type6 are read as int, while type3 and type4 are read as string.
        /// Changing a field's type means changing the generic argument of its read as well, or the
        /// field and the call no longer agree.
        /// </summary>
        public int type1;
        public int type2;
        public string type3;
        public string type4;
        public int type5;
        public int type6;
        /// <summary>
        /// Each stage N uses seven columns: stageN_score and three stageN_itemK / stageN_item_numK
        /// pairs, with K from 1 to 3. Stages 1 to 5 repeat that layout exactly, so a sixth stage
        /// would need seven new fields and seven reads whose keys follow the same pattern.
        /// </summary>
        public int stage1_score;
        public int stage1_item1;
        public int stage1_item_num1;
        public int stage1_item2;
        public int stage1_item_num2;
        public int stage1_item3;
        public int stage1_item_num3;
        public int stage2_score;
        public int stage2_item1;
        public int stage2_item_num1;
        public int stage2_item2;
        public int stage2_item_num2;
        public int stage2_item3;
        public int stage2_item_num3;
        public int stage3_score;
        public int stage3_item1;
        public int stage3_item_num1;
        public int stage3_item2;
        public int stage3_item_num2;
        public int stage3_item3;
        public int stage3_item_num3;
        public int stage4_score;
        public int stage4_item1;
        public int stage4_item_num1;
        public int stage4_item2;
        public int stage4_item_num2;
        public int stage4_item3;
        public int stage4_item_num3;
        public int stage5_score;
        public int stage5_item1;
        public int stage5_item_num1;
        public int stage5_item2;
        public int stage5_item_num2;
        public int stage5_item3;
        public int stage5_item_num3;
        public string progressText;
        public string helpText;
		/// <summary>
		/// Reads one row. Each line looks up a literal key written the same as its field name, so
		/// renaming a field in code leaves its key unchanged. A key only changes when the data
		/// column it names changes.
		/// </summary>
		protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
		{ 
			// id is inherited from DesignData and is read here like any other int column.
			id = GetValueFromJsonRowData<int>(jsonRowData, "id");
			bgName = GetValueFromJsonRowData<string>(jsonRowData, "bgName");
			iconName = GetValueFromJsonRowData<string>(jsonRowData, "iconName");
			atlasName = GetValueFromJsonRowData<string>(jsonRowData, "atlasName");
			spriteName = GetValueFromJsonRowData<string>(jsonRowData, "spriteName");
			type1 = GetValueFromJsonRowData<int>(jsonRowData, "type1");
			type2 = GetValueFromJsonRowData<int>(jsonRowData, "type2");
			type3 = GetValueFromJsonRowData<string>(jsonRowData, "type3");
			type4 = GetValueFromJsonRowData<string>(jsonRowData, "type4");
			type5 = GetValueFromJsonRowData<int>(jsonRowData, "type5");
			type6 = GetValueFromJsonRowData<int>(jsonRowData, "type6");
			// The stage blocks are read in the order they are declared. Each stage reads its score
			// first, then its item and count pairs for K = 1, 2, 3.
			stage1_score = GetValueFromJsonRowData<int>(jsonRowData, "stage1_score");
			stage1_item1 = GetValueFromJsonRowData<int>(jsonRowData, "stage1_item1");
			stage1_item_num1 = GetValueFromJsonRowData<int>(jsonRowData, "stage1_item_num1");
			stage1_item2 = GetValueFromJsonRowData<int>(jsonRowData, "stage1_item2");
			stage1_item_num2 = GetValueFromJsonRowData<int>(jsonRowData, "stage1_item_num2");
			stage1_item3 = GetValueFromJsonRowData<int>(jsonRowData, "stage1_item3");
			stage1_item_num3 = GetValueFromJsonRowData<int>(jsonRowData, "stage1_item_num3");
			stage2_score = GetValueFromJsonRowData<int>(jsonRowData, "stage2_score");
			stage2_item1 = GetValueFromJsonRowData<int>(jsonRowData, "stage2_item1");
			stage2_item_num1 = GetValueFromJsonRowData<int>(jsonRowData, "stage2_item_num1");
			stage2_item2 = GetValueFromJsonRowData<int>(jsonRowData, "stage2_item2");
			stage2_item_num2 = GetValueFromJsonRowData<int>(jsonRowData, "stage2_item_num2");
			stage2_item3 = GetValueFromJsonRowData<int>(jsonRowData, "stage2_item3");
			stage2_item_num3 = GetValueFromJsonRowData<int>(jsonRowData, "stage2_item_num3");
			stage3_score = GetValueFromJsonRowData<int>(jsonRowData, "stage3_score");
			stage3_item1 = GetValueFromJsonRowData<int>(jsonRowData, "stage3_item1");
			stage3_item_num1 = GetValueFromJsonRowData<int>(jsonRowData, "stage3_item_num1");
			stage3_item2 = GetValueFromJsonRowData<int>(jsonRowData, "stage3_item2");
			stage3_item_num2 = GetValueFromJsonRowData<int>(jsonRowData, "stage3_item_num2");
			stage3_item3 = GetValueFromJsonRowData<int>(jsonRowData, "stage3_item3");
			stage3_item_num3 = GetValueFromJsonRowData<int>(jsonRowData, "stage3_item_num3");
			stage4_score = GetValueFromJsonRowData<int>(jsonRowData, "stage4_score");
			stage4_item1 = GetValueFromJsonRowData<int>(jsonRowData, "stage4_item1");
			stage4_item_num1 = GetValueFromJsonRowData<int>(jsonRowData, "stage4_item_num1");
			stage4_item2 = GetValueFromJsonRowData<int>(jsonRowData, "stage4_item2");
			stage4_item_num2 = GetValueFromJsonRowData<int>(jsonRowData, "stage4_item_num2");
			stage4_item3 = GetValueFromJsonRowData<int>(jsonRowData, "stage4_item3");
			stage4_item_num3 = GetValueFromJsonRowData<int>(jsonRowData, "stage4_item_num3");
			stage5_score = GetValueFromJsonRowData<int>(jsonRowData, "stage5_score");
			stage5_item1 = GetValueFromJsonRowData<int>(jsonRowData, "stage5_item1");
			stage5_item_num1 = GetValueFromJsonRowData<int>(jsonRowData, "stage5_item_num1");
			stage5_item2 = GetValueFromJsonRowData<int>(jsonRowData, "stage5_item2");
			stage5_item_num2 = GetValueFromJsonRowData<int>(jsonRowData, "stage5_item_num2");
			stage5_item3 = GetValueFromJsonRowData<int>(jsonRowData, "stage5_item3");
			stage5_item_num3 = GetValueFromJsonRowData<int>(jsonRowData, "stage5_item_num3");
			// progressText and helpText are the last two string columns and are read after all
			// five stage blocks.
			progressText = GetValueFromJsonRowData<string>(jsonRowData, "progressText");
			helpText = GetValueFromJsonRowData<string>(jsonRowData, "helpText");
		}
	}
}
