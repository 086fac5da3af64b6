/*
 * A scrolling list of workshop shard entries. SetData drops entries that have no contracts, sorts
 * the rest with Compare, flags the header rows and the single tutorial target, binds the list,
 * then reports the taller header rows to the scroll adapter. The viewport rect is recomputed on
 * each SetData and reused on every scroll, so each row can decide whether its tutorial pointer is
 * fully visible.
 */
using System.Collections.Generic;
using System.Linq;
using MVCS.Model;
using Solvovel.App.Components.Links.DataGroup;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using RSG;
using UnityEngine;

namespace MVCS.View.Workshop.Widgets
{
    public class WorkshopContractsDataGroup : DynamicDataGroup<WorkshopComponentData, WorkshopContractItem>, IComparer<WorkshopComponentData>
    {
        /// <summary>
        /// The world-space viewport rect is refreshed only in SetData; scroll events reuse it.
        /// </summary>
        private Rect _viewPort;
        private const float HeaderedItemSize = 141f;


        protected override void OnInitialize()
        {
            base.OnInitialize();
            _scrollRect.onValueChanged.AddListener(OnScrollChanged);
        }


        private void OnScrollChanged(Vector2 arg0)
        {
            UpdateItemsVisibility();
        }


        private void UpdateItemsVisibility()
        {
            Items.ForEach(x => x.TryUpdateVisibility(_viewPort));
        }


        public override void SetData(IList<WorkshopComponentData> data)
        {
            var finalData = new List<WorkshopComponentData>();
            data.Filter(x => x.Components.Count > 0, finalData); //отфильтровываем оболочки
            finalData.Sort(this);
            // Flags must be set before base.SetData so rows read NeedHeader and
            // SupportTutorialTarget when bound.
            var listOfItemsThatUseAnotherSize = InjectHeadersAndTutorial(finalData); //костыль добавления заголовков и рилейтед проблемы с виджетом скроллинга
            base.SetData(finalData);
            // The visibility check needs both the fresh viewport and the bound rows, so it runs
            // after base.SetData.
            UpdateViewPortRect();
            UpdateItemsVisibility();
            _scrollAdapter.OnItemSizeChanged(listOfItemsThatUseAnotherSize);
        }


        private void UpdateViewPortRect()
        {
            var view = new Vector3[4];
            _scrollRect.viewport.GetWorldCorners(view);
            // World corners 0 and 2 are bottom-left and top-right, so their difference gives the
            // rect's size.
            _viewPort = new Rect(view[0], view[2] - view[0]);
        }


        /// <summary>
        /// Puts last-order entries first, by descending Order. The rest follow with finished
        /// entries before unfinished ones, each group by ascending Order. Example: last-order
        /// Orders 2 and 5 sort as 5, 2.
        /// </summary>
        public int Compare(WorkshopComponentData x, WorkshopComponentData y)
        {
            if (x.IsLastOrderContract || y.IsLastOrderContract)
            {
                var isLastOrderCompareResult = y.IsLastOrderContract.CompareTo(x.IsLastOrderContract);
                if (isLastOrderCompareResult == 0)
                {
                    return y.Order.CompareTo(x.Order);
                }

                return isLastOrderCompareResult;
            }

            var oneIsFinished = x.TotalAmount <= x.AvailableAmount;
            var anotherIsFinished = y.TotalAmount <= y.AvailableAmount;
            if (oneIsFinished != anotherIsFinished)
            {
                return anotherIsFinished.CompareTo(oneIsFinished);
            }

            var result = x.Order.CompareTo(y.Order);
            return result;
        }


        /// <summary>
        /// Walks the sorted list once. The first unfinished entry that is not last-order gets the
        /// tutorial target, and every other entry has it cleared. The first last-order entry and
        /// the first other entry each get a header, and their indexes are returned with
        /// HeaderedItemSize. Example: sorted [last 5, last 2, finished 1, unfinished 3] gives
        /// headers at 0 and 2 and the tutorial at 3.
        /// </summary>
        private static List<Tuple<int, float>> InjectHeadersAndTutorial(IList<WorkshopComponentData> data)
        {
            var headerIsAdded = false;
            var lastHeaderIsAdded = false;
            var tutorialTargetIsInjected = false;
            var result = new List<Tuple<int, float>>();
            for (var i = 0; i < data.Count; i++)
            {
                var item = data[i];
                item.SupportTutorialTarget = false;
                if (!item.IsLastOrderContract && item.AvailableAmount < item.TotalAmount && !tutorialTargetIsInjected)
                {
                    item.SupportTutorialTarget = tutorialTargetIsInjected = true;
                }

                // True only for the first entry of its group, which relies on the sort keeping
                // each group contiguous.
                item.NeedHeader = item.IsLastOrderContract ? !lastHeaderIsAdded : !headerIsAdded;
                if (item.IsLastOrderContract && !lastHeaderIsAdded)
                {
                    lastHeaderIsAdded = true;
                    result.Add(new Tuple<int, float>(i, HeaderedItemSize));
                }

                if (!item.IsLastOrderContract && !headerIsAdded)
                {
                    headerIsAdded = true;
                    result.Add(new Tuple<int, float>(i, HeaderedItemSize));
                }
            }

            return result;
        }


        /// <summary>
        /// Removes the scroll listener added in OnInitialize.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            _scrollRect.onValueChanged.RemoveListener(OnScrollChanged);
        }
    }
}
