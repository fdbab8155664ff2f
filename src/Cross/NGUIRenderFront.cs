/*
 * On enable, sets the renderer's material render queue to 10000, so the model is drawn after any
 * material with a lower queue and appears in front of NGUI widgets. When no renderer is assigned,
 * it falls back to the component's own renderer.
 */
using UnityEngine;

namespace Cross
{
	// モデルをNGUIより前面に表示させる。
	// サブディスプレイ対策。
	// Can be displayed in front of NGUI. model.
	// Sub-display measures.
	[ExecuteInEditMode]
	public class NGUIRenderFront : MonoBehaviour
	{
		public const int RenderQueue = 10000;
		
		[SerializeField]
		private Renderer _renderer;
		
		private void OnEnable()
		{
			if(_renderer == null) _renderer = renderer;
			if(_renderer == null || _renderer.material == null) return;
			
			_renderer.material.renderQueue = RenderQueue;
		}
	}
}
