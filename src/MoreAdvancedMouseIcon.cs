/*
 * Plays a short cursor animation, then switches to press and release cursor swaps. While anistep
 * is 4 or less, Update runs spawning with the start or loading frames according to State. spawning
 * shows the first frame at once and starts one Asp coroutine per later step; IsAnimating blocks a
 * second one until Asp's 0.1 s wait ends and it advances anistep. Once anistep passes 4,
 * left-click swaps to the click texture and release restores cursorTexture. spawn and Load_
 * restart from step 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoreAdvancedMouseIcon : MonoBehaviour
{
    public Texture2D cursorTexture;
    public Texture2D cursorTextureClick;
    public Texture2D cursorTextureHand;
    public Texture2D anim0;
    public Texture2D anim1;
    public Texture2D anim2;
    public Texture2D anim3;
    public Texture2D Loadinganim0;
    public Texture2D Loadinganim1;
    public Texture2D Loadinganim2;
    public Texture2D Loadinganim3;
    /// <summary>
    /// 0 before the first frame, 1 to 4 while frames play, 5 once the animation ends.
    /// </summary>
    int anistep = 0;
    bool IsAnimating = false;
    string State = "STARTING";
    // Start is called before the first frame update
    void Start()
    {

        

    }

    // Update is called once per frame
    void Update()
    {
        // Click swaps happen only after the animation, so a click during it does not disturb the
        // frames.
        if (anistep > 4)
        {
            if (Input.GetMouseButtonDown(0))
            {
                Cursor.SetCursor(cursorTextureClick, Vector2.zero, CursorMode.Auto);
            }



            if (Input.GetMouseButtonUp(0))
            {

                Cursor.SetCursor(cursorTexture, Vector2.zero, CursorMode.Auto);


            }
        }
        else{
            
            switch (State) 
            {
                case "STARTING":
                    spawning(anim0, anim1, anim2, anim3);
                    break;
                case "LOADING":
                    Loading();
                    break;
            }
        }
       
    }
    
    /// <summary>
    /// With 0.1 s per call, the four timed steps take about 0.4 s after the first frame.
    /// </summary>
    IEnumerator Asp(float f, Texture2D cursorTexturex){
        yield return new WaitForSeconds(f);
        Cursor.SetCursor(cursorTexturex, Vector2.zero, CursorMode.Auto);
        anistep++;
        IsAnimating = false;
        if(anistep > 4){
            State = "IDLE";
        }
        
    }
   public void spawn(){
        // Cancels any pending Asp so it cannot advance anistep after the reset.
        StopAllCoroutines();
        anistep = 0;
        IsAnimating = false;
        State = "STARTING";

   }



   /// <summary>
   /// Shows frame0 at once, then frame1 to frame3 and cursorTexture one Asp step apart.
   /// </summary>
   void spawning(Texture2D frame0, Texture2D frame1, Texture2D frame2, Texture2D frame3){
         
          
            
            if (anistep == 0)
            {
                Cursor.SetCursor(frame0, Vector2.zero, CursorMode.Auto);
                anistep++;
            }
             if (anistep == 1 && IsAnimating == false)
            {
                IsAnimating = true;
                StartCoroutine(Asp(0.1f,frame1)) ;
            }

            if (anistep == 2 && IsAnimating == false)
            {
                IsAnimating = true;
                StartCoroutine(Asp(0.1f,frame2)) ;
            }
            if (anistep == 3 && IsAnimating == false)
            {
                IsAnimating = true;
                StartCoroutine(Asp(0.1f,frame3)) ;
                
            }
            if (anistep == 4 && IsAnimating == false)
            {
                IsAnimating = true;
                StartCoroutine(Asp(0.1f,cursorTexture)) ;
                
            }
       
        
   }


    public void Load_(){
        StopAllCoroutines();
        anistep = 0;
        IsAnimating = false;
        State = "LOADING";

   }
   /// <summary>
   /// Uses the same step logic, so the loading sequence also ends on cursorTexture.
   /// </summary>
   public void Loading(){
        spawning(Loadinganim0, Loadinganim1, Loadinganim2, Loadinganim3);
   }

   /// <summary>
   /// Shows the hand while the pointer is over something clickable; handExit puts the normal cursor back.
   /// </summary>
   public void handEnter(){
        Cursor.SetCursor(cursorTextureHand, Vector2.zero, CursorMode.Auto);
   }
   public void handExit(){
        Cursor.SetCursor(cursorTexture, Vector2.zero, CursorMode.Auto);
   }
}
