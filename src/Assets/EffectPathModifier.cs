/*
 * Effect that adds only a list of integers, levelsToChange.
 */
using System.Collections.Generic;

public class EffectPathModifier : Effect
{
    public List<int> levelsToChange = new List<int>();
}
