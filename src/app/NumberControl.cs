/*
 * Shows a number of up to four digits as sprites, then animates it until it returns itself to its
 * pool. set picks the color and scale, lays out the digits through activate and resets the
 * animation. Update then advances timer from the player delta time until timer reaches 1.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using app.manager;

namespace app
{
	public class NumberControl : PooledObject
	{
		[SerializeField] private SpriteRenderer[] Images=null;
		[SerializeField] private Sprite[] Sprites=null;
		private List<Sequence> seqList { get; set; } = new List<Sequence>(4);
		private Transform cachedTransform;
		private float scale;
		private int number{get;set;}

		private Color defaultColor{get;set;}
		private static readonly Color Blue = new Color(0,.5f,1);
		
		
		Vector3 scaletmp = Vector3.one;
		private float timer{get;set;}
		private float initY{get;set;}
		Vector3 localpos = Vector3.zero;
		
		
		void Awake()
		{
			cachedTransform = transform;	
		}
		
		
		void OnDisable()
		{
			clear();
		}

		
		public void clear()
		{
			foreach(var seq in seqList)
			{
				seq.Complete();
			}
			seqList.Clear();
		}
		
		void Update()
		{
			timer += DeltaTimeController.getDeltaTime(DeltaTimeController.Type.Player) * 0.03f;
			
			if(timer >= 1)
			{
				dispose();return;
			}
			// The height grows with timer and is capped at full scale once timer reaches 2/3.
			scaletmp.y =  (timer*1.5f).min(1) * scale;
			
			// The sine term lifts the number 32 units at timer 0.5 and falls back to zero at 1.
			// The linear term drifts it up 16 units in total.
			localpos.y = initY + Mathf.Sin(timer*Mathf.PI) * 32 + timer * 16;
			
			
			
			cachedTransform.localScale = scaletmp;
			cachedTransform.localPosition = localpos;
			
			
			for(int i = 0 ; i < Images.Length;i++)
			{
				if(Images[i].gameObject.activeSelf)
				{
					Images[i].color = Color.Lerp(defaultColor, Color.white, (timer * 10).sin());
				}
			}
		}
		
		
		
		/// <summary>
		/// Walks the digit slots from thousands (Images[3]) down to units (Images[0]) and hides
		/// leading zeros, except in the units slot. For 205, slot 3 is hidden and the others show
		/// 2, 0 and 5. For 0, only slot 0 shows. The walk consumes number and leaves it at 0.
		/// </summary>
		private void activate()
		{
			gameObject.SetActive(true);
			int fx = 1000;
			bool isFirst = true;			
			for(int i = 3 ; i >= 0; i--)
			{
				int num = number / fx;
				if(num > 0)
				{
					isFirst=false;
					Images[i].gameObject.SetActive(true);
					Images[i].sprite = Sprites[num];
					Images[i].color = defaultColor;
				}
				else if(i != 0 && isFirst)
				{
					Images[i].gameObject.SetActive(false);
				}
				else				
				{
					Images[i].gameObject.SetActive(true);
					Images[i].sprite = Sprites[0];
					Images[i].color = defaultColor;
				}
				number %= fx;
				fx /= 10;
			}
			
		}
		
		public void set(int n, Color color)
		{
			clear();
			defaultColor = n == 0 ? Blue : color;
			// Scale uses n before clamping: 0 gives 0.75, 50 gives 0.975, and 100 or more gives
			// 1.2.
			float scaleRate = (n / 100f).min(1);
			scale = Mathf.Lerp(0.75f, 1.2f, scaleRate);
			n = n.clamp(0,9999);
			number = n;
			activate();
			timer = 0;
			scaletmp.x = scaletmp.z = scale;
			scaletmp.y = 0;
			cachedTransform.localScale = scaletmp;
			localpos = cachedTransform.position;
			initY = localpos.y;
		}
	}
}
