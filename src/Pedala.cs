/*
 * Base for on-screen touch buttons drawn as MenuTextures. Init maps the button's position to a
 * screen rect, Update marks it held while any ongoing touch lies inside, and Draw, only in game,
 * lowers the texture's alpha when released.
 */
using UnityEngine;

public abstract class Pedala : MenuTexture 
{	

					bool BeingHeld;
					Rect touchRect;
					
					[Header("Not saved")]
					public bool AlphaWhenNotPressed=true;
					public float AlphaWhenNotPressedValue=0.65f;
					public float AlphaWhenPressedValue=1f;

				public override void Init()
				{
								base.Init ();
								
								// Update tests touches against this rect, so Init must run first.
								touchRect = Menu.TransformRect(Position, Alignment);
				}
				
				public bool IsPressed()
				{
								return BeingHeld;
				}
	
				public void Update()
				{
								bool isTouchingMyButton = false;
					foreach (Touch touch in Input.touches)
					{
									if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved)
									{
													// Touch y is flipped because touch coordinates count
													// from the bottom while the GUI rect counts from the
													// top.
													if (touchRect.Contains(new Vector2(touch.position.x, Screen.height - touch.position.y)))
													{
																	isTouchingMyButton = true;
																	break;
													}
									}
					}
					BeingHeld = isTouchingMyButton;
				}
	
	public override void Draw()
	{
		if(!GameManager.I.inGame)
			
			return;
					 Color c = GUI.color;
						Color d = Accent;
					
					if(AlphaWhenNotPressed && !BeingHeld)
					{
					d.a=AlphaWhenNotPressedValue;
					}
					else
					{
					d.a=AlphaWhenPressedValue;
					}
					
						GUI.color=d;
						GUI.DrawTexture(Position, Texture);
						
	
						GUI.color = c;
	}
}
