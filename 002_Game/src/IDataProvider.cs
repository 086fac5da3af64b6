/*
 * Index-based list data source with an update callback, presence checks, and more loading that
 * reports completion through a callback.
 */
using System;
using GameUI;

public interface IDataProvider
{
  void RegisterDataUpdatedCallback(Action onDataUpdated);

  BaseListElementData GetData(int index);

  bool IsDataPresent(int index);

  bool TryToLoadMoreData(int sign, int start, Action finished);
}
