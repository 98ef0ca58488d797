/*
 * Turns vertical drags from TouchesHandler's static events into a slider value by moving a handle
 * inside a lever rectangle. The value is then broadcast through static events. A drag begin
 * records the pointer's local Y. Each drag step moves the handle by the change since the previous
 * step, clamps it, and recomputes the value. It then reports the value, whether zoom is on,
 * reaching full value, and a rounded multiplier label. Subscriptions to the drag events last from
 * OnEnable to OnDisable.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace SelleNix
{
    public class SliderController : MonoBehaviour
    {
        public delegate void SliderDelegate(float sliderValue);

        public static event SliderDelegate onSliderValueChange;
        public delegate void SetZoomBG(bool val);
        public static event SetZoomBG OnSetZoomBG;
        public delegate void UpdateXFactor(string str);
        public static event UpdateXFactor OnUpdateXFactor;

        public delegate void TutorialSliderDelegate();
        public static event TutorialSliderDelegate OnTutorialSliderDelegate;

        public RectTransform handleRT;
        public RectTransform handleLeverRT;

        public int sliderXFactorValue = 6;

        private float maxYRect;
        private float sliderValue = 0.0f;

        void Start()
        {
            // The handle starts at the bottom and the lever height is read here, so maxYRect stays
            // 0 until Start has run.
            handleRT.localPosition = new Vector3(handleRT.localPosition.x, 0, handleRT.localPosition.z);
            maxYRect = handleLeverRT.sizeDelta.y;
            updateSliderXFactorText();
        }

        void OnEnable()
        {
            TouchesHandler.THonDrag += onDrag;
            TouchesHandler.THonDragBegin += onDragBegin;
        }

        // Start drag
        private float prevPosY = 0;
        void onDragBegin(PointerEventData data)
        {
            Vector2 mousePos;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(GetComponent<RectTransform>(), data.position, data.pressEventCamera, out mousePos);
            prevPosY = mousePos.y;
        }
        void onDrag(PointerEventData data)
        {
            Vector2 mousePos;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(GetComponent<RectTransform>(), data.position, data.pressEventCamera, out mousePos);
            // Movement is relative to the previous event, not the drag start, so the handle keeps
            // its own offset from the pointer.
            float diffY = mousePos.y - prevPosY;
            prevPosY = mousePos.y;
            
            // The handle's bottom edge stays between 0 and lever height minus handle height, so
            // the handle never leaves the lever.
            float yPos = Mathf.Clamp(handleRT.localPosition.y + diffY, 0, maxYRect - handleRT.sizeDelta.y);
            handleRT.localPosition = new Vector3(handleRT.localPosition.x, yPos, handleRT.localPosition.z);
            // This ratio stays below 1 because of the handle's height: with a 300 lever and a 60
            // handle, the top position 240 gives 0.8, so the check below forces 1 at the top.
            sliderValue = (handleRT.localPosition.y / maxYRect);
            
            if (handleRT.localPosition.y >= maxYRect - handleRT.sizeDelta.y)
            {
                sliderValue = 1;//1x
            }
            if (null != onSliderValueChange)
            {
                onSliderValueChange(sliderValue);
            }
            // The zoom background is reported off only at exactly 0 and on for any other value.
            if (sliderValue == 0)
            {
                if (OnSetZoomBG != null)
                {
                    OnSetZoomBG(false);
                }
            }
            else
            {
                if (OnSetZoomBG != null)
                {
                    OnSetZoomBG(true);
                }
            }

            if (sliderValue >= 1f && OnTutorialSliderDelegate != null)
            {
                OnTutorialSliderDelegate();
            }
           
            updateSliderXFactorText();
        }
        
        void OnDisable()
        {
            TouchesHandler.THonDrag -= onDrag;
            TouchesHandler.THonDragBegin -= onDragBegin;
        }

        void updateSliderXFactorText()
        {
            // With the default 6, a value of 0.4 gives ceil(2.4) = 3, so "3x"; a value of 0 gives
            // 0, clamped up to "1x".
            int roundedValue = Mathf.Clamp(Mathf.CeilToInt(sliderXFactorValue * sliderValue), 1, sliderXFactorValue);
            if (OnUpdateXFactor != null)
                OnUpdateXFactor(roundedValue + "x");
        }


    }

}
