/*
 * Refreshes and lays out the objectives panel each time it is about to show. The first time, it
 * gathers the five item containers, sorts them top to bottom by world Y and caches each item's
 * widgets. Each time, it then updates every label from Main and the level statistics and stacks
 * the items vertically with padding between them.
 */
using UnityEngine;
using Garravel;
using Garravel.NGUI;

public class ObjectivesControler : HideShowOnZoom
{
    public ObjectiveItem transmiters;
    public ObjectiveItem npcs;
    public ObjectiveItem robots;
    public ObjectiveItem replicators;
    public ObjectiveItem crystals;

    public float padding;

    GameObject[] allItems;
    Bounds[] allItemsBounds;

    protected override void PrepareToShow()
    {
        // Setup runs once. The order sorted here is kept for later shows even if the containers
        // move.
        if (allItems == null)
        {
            allItems = new GameObject[] {
                transmiters.container.gameObject,
                npcs.container.gameObject,
                robots.container.gameObject,
                replicators.container.gameObject,
                crystals.container.gameObject,
            };
            allItemsBounds = new Bounds[allItems.Length];
            System.Array.Sort<GameObject>(allItems, SortByPositionYDescending);

            transmiters.CacheElements();
            npcs.CacheElements();
            robots.CacheElements();
            replicators.CacheElements();
            crystals.CacheElements();
        }

        Main mainClass = Main.getInstance();
        // Transmitters, NPCs and robots show collected against initial counts with their
        // win-condition flags. Replicators and crystals show plain counts.
        transmiters.UpdateLabel(mainClass.getCollectedTransmitters(), mainClass.getInitTransmitters(), GameGlobalVariables.DailyMissionSettings.WIN_CONDITION_DESTROY_ENERGY_KNOTS);
        npcs.UpdateLabel(mainClass.getCollectedNpcs(), mainClass.getInitNPCs(), GameGlobalVariables.DailyMissionSettings.WIN_CONDITION_SAVE_HUMANS);
        robots.UpdateLabel(mainClass.getCollectedRobots(), mainClass.getInitRobots(), GameGlobalVariables.DailyMissionSettings.WIN_CONDITION_KILL_ROBOTS);
        replicators.UpdateLabel(GameGlobalVariables.LevelStats.LOOT_FOUND);
        crystals.UpdateLabel(JSCallControl.statistics.dropStastistics.crystals);
        ArangeVertical();
    }

    void ArangeVertical()
    {
        // Despite its name, this sums the items' heights, twice each bounds' Y extent.
        float totalWidth = 0;
        for (int i = 0, count = allItems.Length; i < count; i++)
        {
            GameObject item = allItems[i];
            allItemsBounds[i] = UIUtils.CalculateUIBoundingBox(item, item.transform.parent, true);
            totalWidth += allItemsBounds[i].extents.y * 2;
        }

        // Example: heights 20, 30 and 10 with padding 5 give 70, so the first item is placed at
        // 35. The next goes at 35-(10+15+5)=5, and the last at 5-(15+5+5)=-20.
        totalWidth += (allItems.Length - 1) * padding;
        float nextY = totalWidth * 0.5f;

        for (int i = 0, count = allItems.Length; i < count; i++)
        {
            Transform child = allItems[i].transform;
            Vector3 localPos = child.localPosition;
            localPos.y = nextY;
            child.localPosition = localPos;

            if (i + 1 < count)
            {
                nextY -= allItemsBounds[i].extents.y + allItemsBounds[i + 1].extents.y + padding;
                MathUtils.RoundTo(localPos, 2f);
            }
        }
    }

    /// <summary>
    /// Higher world Y sorts first, and equal heights compare as 0.
    /// </summary>
    static int SortByPositionYDescending(GameObject a, GameObject b)
    {
        float positionA = a.transform.position.y;
        float positionB = b.transform.position.y;

        if (positionA > positionB)
        {
            return -1;
        }
        else if (positionA < positionB)
        {
            return 1;
        }
        return 0;
    }
}
