/*
 * Achievement asset that, once the current area is complete with areasVisited at exactly 4, counts
 * how many class, race and path entries have at least one recorded completion. It then compares
 * each count with the length of the matching option list in the hero menu. The flags choose which
 * comparisons can grant the achievement.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "Achievement", menuName = "Game Data/Achievement/HeroCombinations", order = 1)]
public class AchievementHeroCombinations : Achievement
{
    /// <summary>
    /// The flags combine as OR. Any enabled flag whose condition holds returns true, so classes
    /// plus races is met when either set is fully done, while all needs all three at once.
    /// </summary>
    public bool classes;
    public bool races;
    public bool paths;
    public bool all;

    public override bool EvaluateAchievementCompleted()
    {
        if (MenuControl.Instance.areaMenu.currentAreaComplete == true
            && MenuControl.Instance.areaMenu.areasVisited == 4)
        {
            int numClassesCompleted = 0;
            // An entry counts once whether it holds 1 or 10 completions. For example, {0, 3, 1}
            // gives 2.
            foreach(int comp in MenuControl.Instance.progressMenu.classCompletions)
            {
                if(comp > 0)
                {
                    numClassesCompleted++;
                }
            }

            int numRacesCompleted = 0;
            foreach (int comp in MenuControl.Instance.progressMenu.raceCompletions)
            {
                if (comp > 0)
                {
                    numRacesCompleted++;
                }
            }

            int numPathsCompleted = 0;
            foreach (int comp in MenuControl.Instance.progressMenu.pathCompletions)
            {
                if (comp > 0)
                {
                    numPathsCompleted++;
                }
            }

            if(classes == true)
            {
                // The count is compared with the hero menu list length using >=. An empty option
                // list makes this true at once, since 0 >= 0.
                if(numClassesCompleted >= MenuControl.Instance.heroMenu.heroClasses.Count)
                {
                    return true;
                }
            }

            if (races == true)
            {
                if (numRacesCompleted >= MenuControl.Instance.heroMenu.heroRaces.Count)
                {
                    return true;
                }
            }

            if (paths == true)
            {
                if (numPathsCompleted >= MenuControl.Instance.heroMenu.heroPaths.Count)
                {
                    return true;
                }
            }

            if(all == true)
            {
                if (numClassesCompleted >= MenuControl.Instance.heroMenu.heroClasses.Count
                    && numRacesCompleted >= MenuControl.Instance.heroMenu.heroRaces.Count
                    && numPathsCompleted >= MenuControl.Instance.heroMenu.heroPaths.Count)
                {
                    return true;
                }
            }
        }
        return false;
    }
}
