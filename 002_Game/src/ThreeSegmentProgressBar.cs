/*
 * Draws a progress bar showing current/max with two masked segments. The lower one covers the
 * progress reached before the latest gain. The upper one covers the full current value, and the
 * gain between them is animated by widening the first mask until it reaches the second. Start
 * measures the usable width, and SetValues stores the values and redraws. Both paths go through
 * ResizeProgressBars.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ThreeSegmentProgressBar : MonoBehaviour
{
    [SerializeField]
    [Tooltip("Pixels per second")]
    private float _animationSpeed;

    [SerializeField]
    private float _startAnimationDelay;

    [SerializeField]
    private float _paddingLeft;

    [SerializeField]
    private RectTransform _progressBackground;

    [SerializeField]
    private RectTransform _progressEmptyBackground;

    [SerializeField]
    private RectTransform _currentProgressMask;

    [SerializeField]
    private RectTransform _deltaProgressMask;

    [SerializeField]
    private RectTransform _currentProgressSegment;

    [SerializeField]
    private RectTransform _deltaProgressSegment;

    [SerializeField]
    private Text _progressText;

    private int _maxValue;

    private int _currentValue;

    private int _deltaValue;

    private float _segmentWidth;

    public ThreeSegmentProgressBar()
    {
    }

    private void Start()
    {
        // Start recomputes the width and redraws, so values given to SetValues before Start are
        // laid out again once the width is known.
        _segmentWidth = _progressBackground.rect.width - _paddingLeft;
        ResizeProgressBars();
    }

    public void SetValues(int current, int delta, int max, bool isViewed)
    {
        _currentValue = current;
        // When the gain has already been viewed, delta becomes 0, so both masks get the same width
        // and the animation loop ends without growing anything.
        _deltaValue = isViewed ? 0 : delta;
        _maxValue = max;
        ResizeProgressBars();
    }

    private void ResizeProgressBars()
    {
        // A max of 0 or 1 shows the empty background instead, which also returns before the
        // division by _maxValue below.
        _progressEmptyBackground.gameObject.SetActive(_maxValue <= 1);
        _progressBackground.gameObject.SetActive(_maxValue > 1);
        if (_maxValue <= 1)
            return;
        Vector2 sizeDelta1 = _currentProgressSegment.sizeDelta;
        sizeDelta1.x = _segmentWidth;
        _currentProgressSegment.sizeDelta = sizeDelta1;
        Vector2 sizeDelta2 = _deltaProgressSegment.sizeDelta;
        sizeDelta2.x = _segmentWidth;
        _deltaProgressSegment.sizeDelta = sizeDelta2;
        Vector2 sizeDelta3 = _currentProgressMask.sizeDelta;
        // Worked example: segmentWidth 300, max 10, current 7, delta 2. This mask becomes (7 - 2)
        // * 30 = 150, the delta mask becomes 7 * 30 = 210, and the animation grows this one from
        // 150 toward 210.
        sizeDelta3.x = (_currentValue - _deltaValue) * (_segmentWidth / _maxValue);
        _currentProgressMask.sizeDelta = sizeDelta3;
        Vector2 sizeDelta4 = _deltaProgressMask.sizeDelta;
        sizeDelta4.x = _currentValue * (_segmentWidth / _maxValue);
        _deltaProgressMask.sizeDelta = sizeDelta4;
        _progressText.text = string.Format("{0}/{1}", UIUtils.GetFormatedStringForBigValues(_currentValue), UIUtils.GetFormatedStringForBigValues(_maxValue));
        // StartCoroutine cannot run on an inactive GameObject, so an inactive bar is laid out
        // without animating.
        if (!this.gameObject.activeSelf || !this.gameObject.activeInHierarchy)
            return;
        StartCoroutine(ProgressAnimationCoroutine());
    }

    private IEnumerator ProgressAnimationCoroutine()
    {
        yield return new WaitForSeconds(_startAnimationDelay);
        // Grows by _animationSpeed pixels per second of frame time. The loop stops after the first
        // step that reaches or passes the delta mask's width, so the last step can overshoot it.
        while (_currentProgressMask.sizeDelta.x < _deltaProgressMask.sizeDelta.x)
        {
            yield return null;
            Vector2 sizeDelta = _currentProgressMask.sizeDelta;
            sizeDelta.x += _animationSpeed * Time.deltaTime;
            _currentProgressMask.sizeDelta = sizeDelta;
        }
    }
}
