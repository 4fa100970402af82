/*
 * Tests smoke particles against blocks, switches, objects of the other temperature, gems and one
 * another with axis-aligned box overlap, and records each hit as a 1 in a flag field of the arrays
 * it is given. Each public kernel but one forwards to one of four private pair loops, and the
 * arrays decide which flag is written: the smoke's own flag for blocks and objects, the other
 * side's flag for switches and gems. HotSmokeToCoolSmoke has its own loop and marks both sides.
 * Flags are only ever set to 1 here, never back to 0, so a flag already set stays set. Each kernel
 * makes smokeSuu × otherSuu box tests and keeps going after a hit.
 */
using UnityEngine;

//--------------------------------------------------
// ■けむりのコンピュートシェーダー（SmokeCompute.m_CS）。
// 　カーネルごとに1つの関数。引数の名前は、SmokeComputeがSetBuffer/SetIntで渡すバッファ名と件数名。
// 　件数より後ろのデータは読まない。
//--------------------------------------------------
public static class SmokeComputeShader
{
	/// <summary>
	/// Two boxes (centre and full size) meet when they overlap on every axis; boxes that only touch
	/// do not.
	/// </summary>
	static bool IsHit(Vector3 posA, Vector3 sizeA, Vector3 posB, Vector3 sizeB)
	{
		// Sizes are full widths, so half of their sum is the distance at which the boxes begin to
		// overlap: centres 0 and 1 with widths 1 and 1 give 1 < 1, false; a second width of 1.2
		// gives 1 < 1.1, true.
		return Mathf.Abs(posA.x - posB.x) < (sizeA.x + sizeB.x) / 2
			&& Mathf.Abs(posA.y - posB.y) < (sizeA.y + sizeB.y) / 2
			&& Mathf.Abs(posA.z - posB.z) < (sizeA.z + sizeB.z) / 2;
	}

	// けむりとブロック。当たったけむりは横に分かれる（SmokeManager）。
	static void SmokeToBlock(CSData_Smoke[] smoke, int smokeSuu, CSData_Block[] block, int blockSuu)
	{
		for (int i = 0; i < smokeSuu; i++) {
			for (int j = 0; j < blockSuu; j++) {
				// Several blocks hitting one particle only write the same 1 again; the block
				// itself is left unmarked.
				if (IsHit(smoke[i].m_Pos, smoke[i].m_Size, block[j].m_Pos, block[j].m_Size)) smoke[i].m_IsHitBlock = 1;
			}
		}
	}

	// けむりとスイッチ。
	static void SmokeToSmokeSwitch(CSData_Smoke[] smoke, int smokeSuu, CSData_SmokeSwitch[] smokeSwitch, int smokeSwitchSuu)
	{
		for (int i = 0; i < smokeSuu; i++) {
			for (int j = 0; j < smokeSwitchSuu; j++) {
				// The flag lands on the switch, so one particle can switch on several switches at
				// once while the smoke itself is not marked.
				if (IsHit(smoke[i].m_Pos, smoke[i].m_Size, smokeSwitch[j].m_Pos, smokeSwitch[j].m_Size)) smokeSwitch[j].m_IsHitSmoke = 1;
			}
		}
	}

	// けむりと反対の温度のオブジェクト。当たったけむりは消える。
	static void SmokeToObj(CSData_Smoke[] smoke, int smokeSuu, CSData_Object[] obj, int objSuu)
	{
		for (int i = 0; i < smokeSuu; i++) {
			for (int j = 0; j < objSuu; j++) {
				// Only the smoke is marked for deletion; the object it touched keeps no record of
				// the hit here.
				if (IsHit(smoke[i].m_Pos, smoke[i].m_Size, obj[j].m_Pos, obj[j].m_Size)) smoke[i].m_IsDelete = 1;
			}
		}
	}

	// けむりと宝石（ヒント含む）。
	static void SmokeToGem(CSData_Smoke[] smoke, int smokeSuu, CSData_Gem[] gem, int gemSuu)
	{
		for (int i = 0; i < smokeSuu; i++) {
			for (int j = 0; j < gemSuu; j++) {
				// Like the switch loop, the gem is marked and the smoke goes on unchanged, so
				// smoke passes through gems.
				if (IsHit(smoke[i].m_Pos, smoke[i].m_Size, gem[j].m_Pos, gem[j].m_Size)) gem[j].m_IsHitSmoke = 1;
			}
		}
	}

	/// <summary>
	/// The public kernels take both arrays first and both counts after, while the private loops
	/// take each array followed by its count, so the counts are passed on in the other order.
	/// </summary>
	public static void HotSmokeToBlock(CSData_Smoke[] HotSmoke, CSData_Block[] Block, int HotSmokeSuu, int BlockSuu)
	{
		SmokeToBlock(HotSmoke, HotSmokeSuu, Block, BlockSuu);
	}

	public static void CoolSmokeToBlock(CSData_Smoke[] CoolSmoke, CSData_Block[] Block, int CoolSmokeSuu, int BlockSuu)
	{
		SmokeToBlock(CoolSmoke, CoolSmokeSuu, Block, BlockSuu);
	}

	/// <summary>
	/// Hot and cool smoke that meet cancel each other: both are marked for deletion.
	/// </summary>
	public static void HotSmokeToCoolSmoke(CSData_Smoke[] HotSmoke, CSData_Smoke[] CoolSmoke, int HotSmokeSuu, int CoolSmokeSuu)
	{
		for (int i = 0; i < HotSmokeSuu; i++) {
			for (int j = 0; j < CoolSmokeSuu; j++) {
				if (IsHit(HotSmoke[i].m_Pos, HotSmoke[i].m_Size, CoolSmoke[j].m_Pos, CoolSmoke[j].m_Size)) {
					// A hot particle that overlaps three cool ones marks all three, and each of
					// them marks the hot one again, which changes nothing.
					HotSmoke[i].m_IsDelete = 1;
					CoolSmoke[j].m_IsDelete = 1;
				}
			}
		}
	}

	public static void HotSmokeToSmokeSwitch(CSData_Smoke[] HotSmoke, CSData_SmokeSwitch[] SmokeSwitch, int HotSmokeSuu, int SmokeSwitchSuu)
	{
		SmokeToSmokeSwitch(HotSmoke, HotSmokeSuu, SmokeSwitch, SmokeSwitchSuu);
	}

	public static void CoolSmokeToSmokeSwitch(CSData_Smoke[] CoolSmoke, CSData_SmokeSwitch[] SmokeSwitch, int CoolSmokeSuu, int SmokeSwitchSuu)
	{
		SmokeToSmokeSwitch(CoolSmoke, CoolSmokeSuu, SmokeSwitch, SmokeSwitchSuu);
	}

	// あついけむりとつめたい敵。
	public static void HotSmokeToCoolObj(CSData_Smoke[] HotSmoke, CSData_Object[] CoolObj, int HotSmokeSuu, int CoolObjSuu)
	{
		SmokeToObj(HotSmoke, HotSmokeSuu, CoolObj, CoolObjSuu);
	}

	// つめたいけむりとプレイヤー・あつい敵。
	public static void CoolSmokeToHotObj(CSData_Smoke[] CoolSmoke, CSData_Object[] HotObj, int CoolSmokeSuu, int HotObjSuu)
	{
		SmokeToObj(CoolSmoke, CoolSmokeSuu, HotObj, HotObjSuu);
	}

	public static void HotSmokeToGem(CSData_Smoke[] HotSmoke, CSData_Gem[] Gem, int HotSmokeSuu, int GemSuu)
	{
		SmokeToGem(HotSmoke, HotSmokeSuu, Gem, GemSuu);
	}

	public static void CoolSmokeToGem(CSData_Smoke[] CoolSmoke, CSData_Gem[] Gem, int CoolSmokeSuu, int GemSuu)
	{
		SmokeToGem(CoolSmoke, CoolSmokeSuu, Gem, GemSuu);
	}
}
