/*
 * Slides a UI object between two anchor transforms and can fade the alpha of an Image or a Text
 * along with it. FadeIn snaps the object to posSource and heads for posDes, while FadeOut snaps it
 * to posDes and heads back to posSource. Each call works out a per-frame step, sets one direction
 * flag and stores a callback. Update then moves the object every frame and, once the target alpha
 * or position is reached, fires that callback once and can deactivate the GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIObjectMove : MonoBehaviour
{
        public Transform posDes;
        public Transform posSource;

        public float timeFadeIn;
        public float timeFadeOut;

        public Image img;
        public Text text;
        public Color colorSource;
        public Color colorDes;

        public bool useAlpha;
        public bool usingText;

        private FadeInCallBack fadeInCallBack;
        private FadeInCallBack fadeOutCallBack;
        bool mIsFadeIn;
        bool mIsFadeOut;
        bool mIsStop;
        float speedFadeIn;
        float speedFadeOut;
        private bool mIsDeActive;
        /// <summary>
        /// Keeps the stored callback from firing more than once, because Update keeps seeing the
        /// arrival condition on every frame after the target is reached; each FadeIn or FadeOut
        /// clears it.
        /// </summary>
        bool mIsCallBack;

        /// <summary>
        /// Only the alpha channels are compared, and two colors count as equal when their alphas
        /// differ by at most 0.2; for example, 0.85 against 1 passes.
        /// </summary>
        public bool EqualColor(Color color1,Color color2)
        {
            if (Mathf.Abs(color2.a - color1.a) <= 0.2f)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public delegate void FadeInCallBack();

        public void FadeIn(bool isDeActive, FadeInCallBack callBack = null)
        {
            mIsCallBack = false;
            transform.position = posSource.transform.position;
            var distance = Vector3.Distance(transform.position, posDes.transform.position);
            if (timeFadeIn != 0)
            {
                // The step is fixed per frame, using the frame time at the moment of the call:
                // distance 10, timeFadeIn 0.5 and deltaTime 0.02 give 0.4 units, which Update
                // doubles to 0.8 per frame.
                speedFadeIn = Time.deltaTime * distance / timeFadeIn;
            }
            else
            {
                // With a zero duration a fixed step of 5 units is used, so Update moves the object
                // 10 units per frame.
                speedFadeIn = 5;
            }
            // Setting the start color here gives the per-frame Lerp in Update a known starting
            // point.
            if (useAlpha)
            {
                if (usingText)
                {
                    text.color = colorSource;
                }
                else
                {
                    img.color = colorSource;
                }
            }
            mIsFadeIn = true;
            mIsFadeOut = false;
            mIsDeActive = isDeActive;
            fadeInCallBack = callBack;
        }

        public void FadeOut(bool isDeActive, FadeInCallBack callBack = null)
        {
            mIsCallBack = false;
            if (useAlpha)
            {
                if (usingText)
                {
                    text.color = colorDes;
                }
                else
                {
                    img.color = colorDes;
                }

            }
            mIsFadeOut = true;
            mIsFadeIn = false;
            mIsDeActive = isDeActive;
            // The object starts at the destination and travels back toward posSource.
            transform.position = posDes.transform.position;
            var distance = Vector3.Distance(transform.position, posSource.transform.position);
            // This uses the same per-frame step rule as FadeIn, but Update applies it without
            // doubling.
            speedFadeOut = Time.deltaTime * distance / timeFadeOut;
            fadeOutCallBack = callBack;
        }

        private void Update()
        {
            if (mIsFadeOut)
            {
                transform.position = Vector3.MoveTowards(transform.position, posSource.transform.position, speedFadeOut);
                // When alpha is used, arrival is judged by color alone, so the callback can fire
                // before the object reaches posSource.
                if (useAlpha)
                {
                    if (usingText)
                    {
                        TextFadeOut();
                        if (EqualColor(text.color, colorSource))
                        {
                            if (fadeOutCallBack != null && !mIsCallBack)
                            {
                                fadeOutCallBack();
                                mIsCallBack = true;
                            }
                            // Deactivation comes after the callback and stops further Update calls
                            // until the object is enabled again.
                            if (mIsDeActive)
                            {
                                gameObject.SetActive(false);
                            }
                        }
                    }
                    else
                    {
                        // Each frame closes 10% of the remaining color gap; an alpha gap of 1
                        // shrinks to 0.2 or less after about 16 frames.
                        img.color = Color.Lerp(img.color, colorSource, 0.1f);
                        if (EqualColor(img.color, colorSource))
                        {
                            if (fadeOutCallBack != null && !mIsCallBack)
                            {
                                fadeOutCallBack();
                                mIsCallBack = true;
                            }
                            if (mIsDeActive)
                            {
                                gameObject.SetActive(false);
                            }
                        }
                    }
                }
                else
                {
                    // Without alpha, arrival means being within one world unit of posSource.
                    if ((transform.position - posSource.transform.position).magnitude < 1)
                    {
                        if (fadeOutCallBack != null && !mIsCallBack)
                        {
                            fadeOutCallBack();
                            mIsCallBack = true;
                        }
                        if (mIsDeActive)
                        {
                            gameObject.SetActive(false);
                        }
                    }

                }

            }
            if (mIsFadeIn)
            {
                // Fade-in moves at twice the step computed in FadeIn.
                transform.position = Vector3.MoveTowards(transform.position, posDes.transform.position, speedFadeIn*2);
                if (useAlpha)
                {
                    if (usingText)
                    {
                        TextFadeIn();
                        if (EqualColor(text.color,colorDes))
                        {
                            if (fadeInCallBack != null && !mIsCallBack)
                            {
                                fadeInCallBack();
                                mIsCallBack = true;
                            }
                            if (mIsDeActive)
                            {
                                gameObject.SetActive(false);
                            }
                        }
                    }
                    else
                    {
                        img.color = Color.Lerp(img.color, colorDes, 0.1f);
                        if (EqualColor(img.color, colorDes))
                        {
                            if (fadeInCallBack != null && !mIsCallBack)
                            {
                                fadeInCallBack();
                                mIsCallBack = true;
                            }
                            if (mIsDeActive)
                            {
                                gameObject.SetActive(false);
                            }
                        }
                    }
                }
                else
                {
                    if ((transform.position - posDes.transform.position).magnitude < 1)
                    {
                        if (fadeInCallBack != null && !mIsCallBack)
                        {
                            fadeInCallBack();
                            mIsCallBack = true;
                        }
                        if (mIsDeActive)
                        {
                            gameObject.SetActive(false);
                        }
                    }
                
                }
          
            }
        }

        public void TextFadeOut()
        {
            // Text fades out a little slower than it fades in, closing 8% of the gap per frame
            // instead of 10%.
            text.color = Color.Lerp(text.color, colorSource, 0.08f);
        }
        public void TextFadeIn()
        {
            text.color = Color.Lerp(text.color, colorDes, 0.1f);
        }


}
