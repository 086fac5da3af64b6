/*
 * Enumerable wrapper over a copy of an int array that exposes its count and yields the values in
 * array order.
 */
using System.Collections;
using System.Collections.Generic;

public class PresetsList : IEnumerable 
{
  private List<int> _presetsList;

  public PresetsList(int[] array) 
  {
    // The list copies the array, so later changes to the array do not show here.
    _presetsList = new List<int>(array);
  }

  public int Count { get { return _presetsList.Count; } }
  
  public IEnumerator<int> GetEnumerator() 
  {
    return _presetsList.GetEnumerator();
  }

  IEnumerator IEnumerable.GetEnumerator() 
  {
    return GetEnumerator();
  }
}
