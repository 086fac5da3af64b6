/*
 * One leaderboard row showing place, nickname and score, with the score formatted through UIUtils.
 * Data carries a row's values, Replicate unpacks them into Set, and Clear blanks all three texts.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
    public class BestPilotListElement : BaseListElement
    {
        public class Data : BaseListElementData
        {
            public Data(int i, string place, string nick, int score)
            {
                index = i;
                // Marked loaded at construction because every field is supplied here.
                isLoaded = true;

                Place = place;
                Nick = nick;
                Score = score;
            }

            public string Place { get; private set; }
            public string Nick { get; private set; }
            public int Score { get; private set; }
        }

        [SerializeField]
        private Text _index;

        [SerializeField]
        private Text _nickname;

        [SerializeField]
        private Text _score;

        public void Set(string index, string nickname, int score)
        {
            _index.text = index;
            _nickname.text = nickname;
            _score.text = UIUtils.GetFormatedStringForBigValues(score);
        }

        public override void Replicate(BaseListElementData elementData)
        {
            base.Replicate(elementData);

            // The as-cast yields null for any other data type, and the next line then throws
            // NullReferenceException.
            var TO_elementData = elementData as Data;

            Set(TO_elementData.Place, TO_elementData.Nick, TO_elementData.Score);
        }

        public void Clear()
        {
            _index.text = " ";
            _nickname.text = " ";
            _score.text = " ";
        }
    }
}
