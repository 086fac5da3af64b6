/*
 * Base for a set of quality levels, each with a Level name and a QualityIndex, plus a current
 * level that can be stepped up or down. Init sets the index bounds from two level names.
 * TryToUpQuality and TryToDegradeQuality search outward from the current index, within those
 * bounds, for the nearest level that CanQualityBeSwitched allows. Every Apply posts a
 * QualityChangedMail; subclasses override Apply to push the level into engine settings.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Game.LOD
{
    [Serializable]
    public abstract class SerializableQuality
    {
        /// <summary>
        /// Net number of index steps taken since the last explicit Apply. For example, applying
        /// index 3 and then stepping up twice gives 2, and GetOriginalQuality finds index 5 − 2 =
        /// 3.
        /// </summary>
        [XmlIgnore] 
        protected int _initialQualityIndexDiff;
        [XmlIgnore]
        protected QualityProperties _currentQuality;
        private int _minIndex;
        private int _maxIndex;

        protected abstract QualityProperties CreateDefault();

        public List<QualityProperties> settings = new List<QualityProperties>();

        /// <summary>
        /// Both keys must exist in settings: Find returns null otherwise and reading QualityIndex
        /// throws. Before Init both bounds are 0.
        /// </summary>
        public void Init(string minKey, string maxKey)
        {
            _minIndex = settings.Find(x => x.Level == minKey).QualityIndex;
            _maxIndex = settings.Find(x => x.Level == maxKey).QualityIndex;
        }

        public virtual bool CanQualityBeSwitched(QualityProperties oldOne, QualityProperties newOne)
        {
            return true;
        }

        public QualityProperties GetOriginalQuality()
        {
            var originalQuality = settings.Find(qp => qp.QualityIndex == _currentQuality.QualityIndex - _initialQualityIndexDiff);
            return originalQuality;
        }

        /// <summary>
        /// Tries index +1, +2, … until a level is allowed, the bound is passed or an index has no
        /// level. For example, from 2 with max 5, if 3 is refused and 4 allowed, it applies 4 and
        /// adds 2 to the diff. _currentQuality must already be set.
        /// </summary>
        public virtual bool TryToUpQuality()
        {
            int diff = 1;
            QualityProperties qualityForSetting;
            do
            {
                int targetIndex = _currentQuality.QualityIndex + diff;
                if (!IsIndexValid(targetIndex))
                {
                    break;
                }
                
                // A gap in the indices ends the search, because a null result exits the loop.
                qualityForSetting = settings.Find(x => x.QualityIndex == targetIndex);
                
                if (qualityForSetting != null)
                {
                    if (CanQualityBeSwitched(_currentQuality, qualityForSetting))
                    {
                        _initialQualityIndexDiff += diff;
                        Apply(qualityForSetting, false);
                        return true;
                    }
                    else
                    {
                        diff +=  1;
                    }
                }
            } while (qualityForSetting != null);
            
            return false;
        }
        
        /// <summary>
        /// Mirrors TryToUpQuality downward and subtracts the steps taken from the diff.
        /// </summary>
        public virtual bool TryToDegradeQuality()
        {
            int diff = 1;
            QualityProperties qualityForSetting;
            do
            {
                int targetIndex = _currentQuality.QualityIndex - diff;
                if (!IsIndexValid(targetIndex))
                {
                    break;
                }
                qualityForSetting = settings.Find(x => x.QualityIndex == targetIndex);

                if (qualityForSetting != null && CanQualityBeSwitched(_currentQuality, qualityForSetting))
                {
                    _initialQualityIndexDiff -= diff;
                    Apply(qualityForSetting, false);

                    return true;
                }

                diff +=  1;
            } while (qualityForSetting != null);
            
            return false;
        }

        /// <summary>
        /// Ordinal comparison; returns the first match or null.
        /// </summary>
        public QualityProperties GetSetting(string key)
        {
            return settings.Find(
                (set)=>
                {
                    return string.Compare(set.Level, key, StringComparison.Ordinal) == 0;
                });
        }

        /// <summary>
        /// Matches QualityIndex, not the position in the list.
        /// </summary>
        public QualityProperties GetSetting(int index)
        {
            return settings.Find(
                (set) =>
                {
                    return set.QualityIndex == index;
                });
        }

        /// <summary>
        /// Before any Apply, the first entry in the list is reported; an empty list throws here.
        /// </summary>
        public QualityProperties GetCurrentSetting()
        {
            return _currentQuality ?? settings[0];
        }

        public void Apply(string key)
        {
            Apply(settings.Find((set)=>  set.Level == key));
        }

        /// <summary>
        /// Explicit applies make the new level the baseline by zeroing the diff; the stepping
        /// methods pass false to keep their running offset.
        /// </summary>
        protected virtual void Apply(QualityProperties setting, bool resetQualityIndexDiff = true)
        {
            if (resetQualityIndexDiff)
            {
                _initialQualityIndexDiff = 0;
            }
            _currentQuality = setting;
            Mail.MailMessenger.AddMessageToInbox(new QualityChangedMail(setting));
        }

        /// <summary>
        /// Indexes by position in the list, not by QualityIndex, and resets the diff.
        /// </summary>
        public void ForceSetting(int index)
        {
            Apply(settings[index]);
        }

        /// <summary>
        /// Both bounds are inclusive.
        /// </summary>
        private bool IsIndexValid(int targetIndex)
        {
            return targetIndex >= _minIndex && targetIndex <= _maxIndex;
        }
    }
}
