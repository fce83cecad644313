/*
 * Maps a weapon mode and an effect index to a prefab id through a table that is built on first
 * use. The table holds one list per weapon in the order crystal, fire, wind, water, earth. It is
 * indexed by the numeric value of the mode minus one, and an effect index that is too high is
 * clamped to the last entry of that list.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponEffectFactory
{
    private static List<List<PrefabEnum>> _prefabsList;

    public WeaponEffectFactory()
    {
    }

    public static PrefabEnum getPrefabEnum(WeaponModes pWeaponSkillNr, int pEffectNr)
    {
        if (_prefabsList == null)
        {
            initEffects();
        }

        if (pWeaponSkillNr == WeaponModes.NO_WEAPON)
        {
            Debug.Log("TRYING TO GET EFFECT FOR NO_WEAPON");
            return PrefabEnum.NONE;
        }

        // NO_WEAPON has already been handled above, so the weapon mode just after it maps to list
        // 0.
        pWeaponSkillNr--;

        // An index that is too high is clamped with an error log, so asking water for effect 5
        // returns entry 2, BULLET_WATER_2. Fire and wind hold only NONE, so every index there
        // yields NONE.
        if (pEffectNr >= _prefabsList[(int)pWeaponSkillNr].Count && _prefabsList[(int)pWeaponSkillNr].Count > 0)
        {
            Debug.LogError("Weapon effect index exceeds count of weapon list! Had to decrease this index!");
            pEffectNr = _prefabsList[(int)pWeaponSkillNr].Count - 1;
        }

        return _prefabsList[(int)pWeaponSkillNr][pEffectNr];
    }

    private static void initEffects()
    {
        _prefabsList = new List<List<PrefabEnum>>();

        // The call order sets each list's position, and it has to match the WeaponModes values
        // used as indices.
        initCrystal();
        initFire();
        initWind();
        initWater();
        initEarth();
    }

    private static void initCrystal()
    {
        List<PrefabEnum> _prefabEnumList = new List<PrefabEnum>();

        // Indices 0 to 3 share one crystal prefab, and indices 4 and 5 share another.
        _prefabEnumList.Add(PrefabEnum.BULLET_CRYSTAL_03);
        _prefabEnumList.Add(PrefabEnum.BULLET_CRYSTAL_03);
        _prefabEnumList.Add(PrefabEnum.BULLET_CRYSTAL_03);
        _prefabEnumList.Add(PrefabEnum.BULLET_CRYSTAL_03);
        _prefabEnumList.Add(PrefabEnum.NEW_CRYSTAL_04);
        _prefabEnumList.Add(PrefabEnum.NEW_CRYSTAL_04);

        _prefabsList.Add(_prefabEnumList);
    }

    private static void initFire()
    {
        List<PrefabEnum> _prefabEnumList = new List<PrefabEnum>();

        _prefabEnumList.Add(PrefabEnum.NONE);

        _prefabsList.Add(_prefabEnumList);
    }

    private static void initWind()
    {
        List<PrefabEnum> _prefabEnumList = new List<PrefabEnum>();

        _prefabEnumList.Add(PrefabEnum.NONE);

        _prefabsList.Add(_prefabEnumList);
    }

    private static void initWater()
    {
        List<PrefabEnum> _prefabEnumList = new List<PrefabEnum>();

        _prefabEnumList.Add(PrefabEnum.BULLET_WATER);
        _prefabEnumList.Add(PrefabEnum.BULLET_WATER);
        _prefabEnumList.Add(PrefabEnum.BULLET_WATER_2);

        _prefabsList.Add(_prefabEnumList);
    }

    private static void initEarth()
    {
        List<PrefabEnum> _prefabEnumList = new List<PrefabEnum>();

        _prefabEnumList.Add(PrefabEnum.WEAPON_EARTH_1);
        _prefabEnumList.Add(PrefabEnum.WEAPON_EARTH_2);
        _prefabEnumList.Add(PrefabEnum.WEAPON_EARTH_3);

        _prefabsList.Add(_prefabEnumList);
    }
}
