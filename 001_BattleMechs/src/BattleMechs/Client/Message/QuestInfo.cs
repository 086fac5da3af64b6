/*
 * One quest's data: texts and localization keys, rewards, the progress counters start, lastDelta,
 * current and target, sort weight, skip price, tutorial highlights, labels, timing and tab. It is
 * serialized through XML and through MessagePack by field name, and CompareTo orders quests by
 * sortWeight.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using BattleMechs.Client.Message.Gacha.Reward;
using MessagePack;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
    [XmlType("questInfo"), MessagePackObject(true)]
    public class QuestInfo : AbstractMessage, IComparable<QuestInfo> {
        public string id;
        public string name;
        public string description;

        [XmlElement("rewards")]
        public List<ContentItemInfo> Rewards;
        public long modificationMillis;
        public long createTime;
        public int start;
        public int lastDelta;
        public int current;
        public int target;
        public int sortWeight;
        public int skipPrice;
        [XmlElement]
        public Collection<TutorialHighlights> highlights;
        public bool counted;
        [XmlElement]
        public Collection<string> labels;
        public string link;
        public string nameKey;
        public string descriptionKey;
        public string happeningId;
        public long firstReadTime;
        public long duration;
        public string tab;
        /// <summary>
        /// Nullable, so a value that never arrived stays distinct from false.
        /// </summary>
        public bool? adAvailable;

        [ProtoMember(25), XmlElement("styleType")]
        public string StyleType;
        
        /// <summary>
        /// Returns the difference of the sort weights. For example, 3 against 10 gives -7, so the
        /// quest with weight 3 sorts first. A null other compares as equal.
        /// </summary>
        public int CompareTo(QuestInfo other) {
            return other == null ? 0 : this.sortWeight - other.sortWeight;
        }
    }

    [XmlType("tutorialHighlights"), MessagePackObject(true)]
    public class TutorialHighlights {
        public string elementId;
        public string parameter;
        public int sceneNumber;
        public int sceneTo;
        public bool terminator;
    }
}
