/*
 * Animates star sprites moving across an area object, and a label that cycles through a list of
 * strings. Play clones starBase starCount times into Star objects when none exist. Update then
 * moves every star and advances the label on a timer. Finish destroys the clones and hides the
 * effect. A Star that passes the area's left edge is reset to the right edge with a new random
 * alpha, size, height and speed.
 */
using UnityEngine;
using Cross;

using System.Collections.Generic;

public class SceneEffectShootingStar : MonoBehaviourCustom
{
	[SerializeField] protected int starCount;
	[SerializeField] protected Point scaleRange;
	[SerializeField] protected Vector2 speedRange;
	[SerializeField] protected UISprite starBase;
	[SerializeField] protected GameObject area;
	[SerializeField] protected List<Star> star;
	[SerializeField] protected UILabel label;
	[SerializeField] protected float labelSpeed;
	[SerializeField] protected List<string> labelList;
	protected float _labelTime;
	protected int _labelCount;
	public void Play()
	{
		// With no template or no area there is nothing to animate, so the effect hides itself at
		// once.
		if(starBase == null || area == null)
		{
			Finish();
		}
		else if(star == null)
		{
			star = new List<Star>();
			for(int i = 0; i < starCount; i++)
			{
				UISprite baseClone = GameObjectCustom.Clone(starBase.gameObject).GetComponent<UISprite>();
				baseClone.gameObject.SetActive(true);
				Star _star = new Star(baseClone, area, scaleRange, speedRange);
				star.Add(_star);
			}
			gameObject.SetActive(true);
		}
		// Starting the timer at labelSpeed makes the first Update switch the label straight away.
		_labelTime = labelSpeed;
	}
	protected void Update()
	{
		if(star != null && star.Count > 0)
		{
			for(int i = 0, length = star.Count; i < length; i++)
			{
				if(star[i] == null){continue;}
				star[i].Update();
			}
		}
		if(label != null && labelList != null && labelList.Count > 0)
		{
			_labelTime += Time.deltaTime;
			if(labelSpeed <= _labelTime)
			{
				_labelTime = 0f;
				// The counter advances before indexing. From 0 with three strings, the first text
				// shown is labelList[1]; with one string it wraps back to index 0.
				_labelCount++;
				if(labelList.Count <= _labelCount){_labelCount = 0;}
				label.text = labelList[_labelCount];
			}
		}
	}
	public void Finish()
	{
		if(star != null && star.Count > 0)
		{
			for(int i = 0, length = star.Count; i < length; i++)
			{
				if(star[i] == null){continue;}
				star[i].Destroy();
			}
			// Nulling the list lets a later Play rebuild the stars.
			star = null;
		}
		gameObject.SetActive(false);
	}
	public class Star
	{
		protected UISprite star;
		protected GameObject area;
		protected SpeedPerTime speed;
		protected Point scaleRange;
		protected Vector2 speedRange;
		/// <summary>
		/// Initialize puts the star on the right edge. The random x that follows scatters the first
		/// placement across the whole width, so the stars don't all start together.
		/// </summary>
		public Star(UISprite star, GameObject area, Point scaleRange, Vector2 speedRange)
		{
			this.star = star;
			this.area = area;
			this.scaleRange = scaleRange;
			this.speedRange = speedRange;
			Initialize(star, area, scaleRange, speedRange);
			if(star != null){star.gameObject.transform.SetLocalPositionX(Random.Range(Left, Right));}
		}
		/// <summary>
		/// The area's local x-scale serves as its width. For example, localPosition.x 100 with
		/// scale 200 gives Left 0 and Right 200.
		/// </summary>
		protected float Left
		{
			get
			{
				if(area == null){return 0f;}
				return area.gameObject.transform.localPosition.x - area.gameObject.transform.localScale.x * 0.5f;
			}
		}
		protected float Right
		{
			get
			{
				if(area == null){return 0f;}
				return area.gameObject.transform.localPosition.x + area.gameObject.transform.localScale.x * 0.5f;
			}
		}
		protected void Initialize(UISprite star, GameObject area, Point scaleRange, Vector2 speedRange)
		{
			SetParameter(ref star, area, scaleRange);
			speed = CreateSpeed(area, speedRange);
		}
		public void Update()
		{
			if(star != null && area != null && speed != null)
			{
				star.transform.AddLocalPositionX(speed.Speed());
				// Once the star is past the left edge it is respawned with new random parameters.
				if(star.transform.localPosition.x < Left)
				{
					Initialize(star, area, scaleRange, speedRange);
				}
			}
		}
		/// <summary>
		/// Sets a random alpha from 0.1 to 1 and a square size from scaleRange.x up to
		/// scaleRange.y, excluding y because the int overload's maximum is exclusive. It places the
		/// star at the right edge, at a height within half the area's y-scale above or below its
		/// centre.
		/// </summary>
		protected UISprite SetParameter(ref UISprite star, GameObject area, Point scaleRange)
		{
			if(star == null || area == null){return null;}
			star.alpha = Random.Range(0.1f, 1f);
			int d = Random.Range(scaleRange.x, scaleRange.y);
			star.SetDimensions(d, d);
			star.gameObject.transform.SetLocalPositionX(Right);
			float y = (area.transform.localScale.y * 0.5f);
			star.gameObject.transform.SetLocalPositionY(area.transform.localPosition.y + Random.Range(y, -y));
			return star;
		}
		protected SpeedPerTime CreateSpeed(GameObject area, Vector2 speedRange)
		{
			if(area == null){return null;}
			// Pairs a random value from speedRange with the area's x-scale to make the star's
			// per-frame speed.
			return new SpeedPerTime(Random.Range(speedRange.x, speedRange.y), area.transform.localScale.x);
		}
		/// <summary>
		/// Destroys only the sprite clone that this Star owns.
		/// </summary>
		public void Destroy()
		{
			if(star != null)
			{
				GameObjectCustom.Destroy(star.gameObject);
			}
		}
	}
}
