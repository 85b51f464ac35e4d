/*
 * Flashes a red sprite to signal damage. GotAttack arms a small state machine that Update steps
 * each frame: alpha rises to 0.5, falls back to zero, and repeats while a countdown remains, then
 * returns to idle. The static instance points at the last object whose Awake ran.
 */
using UnityEngine;

public class Fading : MonoBehaviour {

		public static Fading instance;

        private float fadeSpeed = 2f;
        private int drawDepth = -1000;
        private float alpha = 1f;
        private int fadeDir = -1;

        //GotAttack
        private GotAttackState attackState;
        /// <summary>
        /// At 15 alpha per second each half of a flash takes about 0.033 seconds.
        /// </summary>
        private float defaultGotAttackFadeSpeed = 15f;
        private int attackCount;
        private float gotAttackAlpha;
        private float gotAttackFadeSpeed;

        //StartGame Pass
        private PassState passState;
        private float passFadeSpeed = 5000f;
        private float passPosition;

        public Texture2D fadeOutTexture;

        public Sprite black;
        public SpriteRenderer red;

        public Sprite pass1;
        public Sprite pass2;

        public int isDoneStatus;
        
        private enum GotAttackState 
        {
            FadeIn,
            FadeOut,
            Null
        }

        private enum PassState
        {
            FadeIn,
            FadeOut,
            Null
        }
        
        void Awake () {
                instance = this;

                isDoneStatus = 1;

                attackState = GotAttackState.Null;
                passState = PassState.Null;
        }

        void OnGUI () {
        }

        public void Update () {
                switch(attackState)
                {
                    case GotAttackState.FadeIn:
                        gotAttackAlpha += gotAttackFadeSpeed * Time.deltaTime;
                        gotAttackAlpha = Mathf.Clamp01(gotAttackAlpha);
                        red.color = new Color(1,0,0, gotAttackAlpha);
                        // Peak alpha is 0.5, so the red sprite stays half transparent at its
                        // strongest.
                        if(gotAttackAlpha >= 0.5f) {
                            attackState = GotAttackState.FadeOut;
                        }
                    break;
                    case GotAttackState.FadeOut:
                        gotAttackAlpha -= gotAttackFadeSpeed * Time.deltaTime;
                        gotAttackAlpha = Mathf.Clamp01(gotAttackAlpha);
                        red.color = new Color(1,0,0, gotAttackAlpha);
                        // Clamp01 holds alpha at exactly zero here, so this test is met even when
                        // a frame overshoots.
                        if(gotAttackAlpha <= 0) {
                            attackCount--;
                            if(attackCount > 0){
                                attackState = GotAttackState.FadeIn;
                            }else{
                                attackState = GotAttackState.Null;
                            }
                        }
                    break;
                }
        }

		//For Attack 
        public void GotAttack () {
             gotAttackFadeSpeed = defaultGotAttackFadeSpeed;

                // Two cycles: the first fade-out drops the count to 1 and restarts FadeIn, the
                // second drops it to 0 and stops, giving two flashes; calling again mid-flash
                // restarts from zero.
                attackCount = 2;
                gotAttackAlpha = 0;
                attackState = GotAttackState.FadeIn;
        }
}
