/*
 * Scenery that passes its layout name to SceneryBase and satisfies ISceneryBase with Initialize,
 * OnChangeScenery and Loop methods that do nothing.
 */
using UnityEngine;
using static com.dornetro.unityLibraries.LS;

namespace TopScene
{
	public class MaterialScript : SceneryBase, ISceneryBase
	{
		public MaterialScript(string layoutName) : base(layoutName)
		{
			// コンストラクタ
		}
		#region ISceneryBase
		public void Initialize()
		{
		}
		public void OnChangeScenery()
		{
		}
		public void Loop()
		{
		}
		#endregion
	}
}
