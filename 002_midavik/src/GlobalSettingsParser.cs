/*
 * Copies tuning values from a map of dotted string keys to string values into static fields that
 * live on many other game classes. setGlobalSettingsFromData walks a fixed list of keys. Most keys
 * go with a reference to their target into one of four private assignValueIfExist overloads,
 * picked by the target's declared type. Each overload writes only when the key is present and its
 * text parses, so a missing or malformed entry keeps whatever the field already held. A few
 * settings get extra handling: drop state is reset on every call, some results are clamped, and
 * default keys fill whole arrays before or after the per-type keys. Per-variant enemy values are
 * read in loops that build key suffixes from an index, and many weapon values go into the slot
 * picked by a current device level, so those levels must be set before the call.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Holds no fields of its own. A call reads only the map it is given and writes only static members
/// of other classes, so the results are shared by every reader of those members afterwards.
/// </summary>
public class GlobalSettingsParser {
	
	/// <summary>
	/// The empty constructor is the only setup needed; an instance can be created, used for one
	/// call and dropped.
	/// </summary>
	public GlobalSettingsParser () {}
	
	/// <summary>
	/// Параметры загружаются с помощью сервиса getGlobalSettings. Этот метод заполняет значения всех глобальных переменных, для которых 
	/// есть соответствующие параметры.
	/// </summary>
	public void setGlobalSettingsFromData(Dictionary<string , string> data){
		// Drop state is cleared before anything else. A later map that disables drops, or lacks
		// the drop keys, therefore does not inherit rates set by an earlier call.
		DropComponent.resetDrop();
		
		// Shared scratch targets for the inline parses below. Each use starts with a fresh
		// assignment or is an out argument, so no value carries over from one block to the next.
		float dataF; int dataI;
		
		// Drops turn on only when the key exists and parses to exactly 1. A value of 0 or 2, text
		// such as true, or a missing key all take the else branch and switch drops off.
		if(data.ContainsKey("drop.enabled") && int.TryParse(data["drop.enabled"], out dataI) && dataI == 1){
			DropComponent.isEnabled = true;
			
			// Each percentage starts at 0 and keeps it when its key is missing or does not parse,
			// so setDrop then receives 0 for that item rather than any earlier rate.
			int drop_energy_percent = 0;
			int drop_tournament_points_percent = 0;
			int drop_crystals_percent = 0;
			int drop_bugmines_percent = 0;
			int drop_messages_percent = 0;
			// These calls go through the int overload because the locals are int. A value such as
			// 12.5 fails integer parsing, and that percentage stays 0.
			assignValueIfExist("drop.energy",ref drop_energy_percent,data);
			assignValueIfExist("drop.tournament_points",ref drop_tournament_points_percent,data);
			assignValueIfExist("drop.crystals",ref drop_crystals_percent,data);
			assignValueIfExist("drop.bugmines",ref drop_bugmines_percent,data);
			assignValueIfExist("drop.messages",ref drop_messages_percent,data);
			
			// The multiplier starts at 1 and is written to DropItemCrystal.MULTIPLIER
			// unconditionally inside this branch, so a missing key resets it to 1 on every enabled
			// call. Only a map entry spelled exactly crystal_mutliplier is matched.
			int drop_crystal_mutlpiplayer = 1;
			assignValueIfExist("drop.crystal_mutliplier",ref drop_crystal_mutlpiplayer, data);
			DropItemCrystal.MULTIPLIER = drop_crystal_mutlpiplayer;
			
			// All five percentages are passed in one call after all of them are parsed. When drops
			// are disabled, setDrop is not called and only the reset at the top applies.
			DropComponent.setDrop(drop_energy_percent, drop_tournament_points_percent, drop_crystals_percent, drop_bugmines_percent, drop_messages_percent);
		}else DropComponent.isEnabled = false;
		
		// From here on, each helper call writes its target only when the key is present and
		// parses. A missing key leaves the value set by earlier code or by an earlier call of this
		// method.
		assignValueIfExist("objects.energy_collector.health", ref GamePlay.ENERGY_COLLECTOR_HP, data);
		
		// The drain, thrust and swipe values below are plain static fields, not slots indexed by a
		// device level like the weapon values further down, so one value covers every level.
		assignValueIfExist("player.drain.range", ref DevicesLevelValues.DRAIN_RANGE, data);
		assignValueIfExist("player.drain_swipe.calibration", ref DevicesLevelValues.DRAIN_SWIPE_CALIBRATION, data);
		
		assignValueIfExist("player.drain.multiplier", ref DevicesLevelValues.DRAIN_MULTIPLIER, data);
		assignValueIfExist("player.drain.efficiency", ref DevicesLevelValues.DRAIN_EFFICIENCY, data);
		
		assignValueIfExist("player.drain.tick", ref DevicesLevelValues.DRAIN_TICK, data);
		assignValueIfExist("player.drain.interrupt", ref DevicesLevelValues.DRAIN_INTERRUPT, data);
		
		// The four thrust keys fill four separate statics on DodgeController. Any of them may be
		// left out without affecting the others.
		assignValueIfExist("player.thrust.distance", ref DodgeController.PLAYER_THRUST_DISTANCE, data);
		assignValueIfExist("player.thrust.speed", ref DodgeController.PLAYER_THRUST_SPEED, data);
		assignValueIfExist("player.thrust.cooldown", ref DodgeController.PLAYER_THRUST_COOLDOWN, data);
		assignValueIfExist("player.thrust.damage", ref DodgeController.PLAYER_THRUST_DAMAGE, data);

		assignValueIfExist("player.move.swipecalibration", ref DevicesLevelValues.MOVE_SWIPE_CALIBRATION, data);
		
		// Each of the five weapon keys sets one member of TypeOfWeapon. An absent key leaves that
		// member as it was.
		assignValueIfExist("weapon.crystal.fx", ref GameGlobalVariables.TypeOfWeapon.CRYSTAL_TYPE, data);
		assignValueIfExist("weapon.earth.fx", ref GameGlobalVariables.TypeOfWeapon.EARTH_TYPE, data);
		assignValueIfExist("weapon.fire.fx", ref GameGlobalVariables.TypeOfWeapon.FIRE_TYPE, data);
		assignValueIfExist("weapon.water.fx", ref GameGlobalVariables.TypeOfWeapon.WATER_TYPE, data);
		assignValueIfExist("weapon.wind.fx", ref GameGlobalVariables.TypeOfWeapon.WIND_TYPE, data);
		
		assignValueIfExist("objects.oil_valve.score", ref GamePlay.VALVE_SCORE, data);

		#region Explosive_barel_settings 
		// Each call asks getSettings again for the same id and takes a ref to a member of what it
		// returns. The ids group the keys by region, and the range key here fills
		// range_of_explosion.
		assignValueIfExist("objects.barrel_explosive_1.range", ref GamePlay.ExplosiveSettings.getSettings(1060).range_of_explosion, data);
		assignValueIfExist("objects.barrel_explosive_1.power", ref GamePlay.ExplosiveSettings.getSettings(1060).explosion_power, data);
		assignValueIfExist("objects.barrel_explosive_1.shield_power", ref GamePlay.ExplosiveSettings.getSettings(1060).shield_power, data);
		// The stun_time and push keys have no _1 in their names, unlike the three keys above. They
		// fill lifetime and knockbackDistance of the same id.
		assignValueIfExist("objects.barrel_explosive.stun_time", ref GamePlay.ExplosiveSettings.getSettings(1060).lifetime, data);
		assignValueIfExist("objects.barrel_explosive.push", ref GamePlay.ExplosiveSettings.getSettings(1060).knockbackDistance, data);
		#endregion

		#region Robot_barrel_settings
		// For this id, range fills range_of_stun and life_time fills lifetime. The two
		// vulnerability keys each set their own member.
		assignValueIfExist("objects.stun_explosive_1.shield_vulnerability", ref GamePlay.ExplosiveSettings.getSettings(1061).shield_vulnerability, data);
		assignValueIfExist("objects.stun_explosive_1.drain_vulnerability", ref GamePlay.ExplosiveSettings.getSettings(1061).drain_vulnerability, data);
		assignValueIfExist("objects.stun_explosive_1.life_time", ref GamePlay.ExplosiveSettings.getSettings(1061).lifetime, data);
		assignValueIfExist("objects.stun_explosive_1.range", ref GamePlay.ExplosiveSettings.getSettings(1061).range_of_stun, data);
		assignValueIfExist("objects.stun_explosive_1.shield_power", ref GamePlay.ExplosiveSettings.getSettings(1061).shield_power, data);
		assignValueIfExist("objects.stun_explosive_1.attack_slow", ref GamePlay.ExplosiveSettings.getSettings(1061).attack_slow, data);
		#endregion

		#region Acid_barrel_settings
		// For this id, movement_slow fills slow and life_time fills lifetime. Power and shield
		// power use the same member names as the other explosives.
		assignValueIfExist("objects.acid_explosive_1.power", ref GamePlay.ExplosiveSettings.getSettings(1063).explosion_power, data);
		assignValueIfExist("objects.acid_explosive_1.life_time", ref GamePlay.ExplosiveSettings.getSettings(1063).lifetime, data);
		assignValueIfExist("objects.acid_explosive_1.movement_slow", ref GamePlay.ExplosiveSettings.getSettings(1063).slow, data);
		assignValueIfExist("objects.acid_explosive_1.shield_power", ref GamePlay.ExplosiveSettings.getSettings(1063).shield_power, data);
		// Only x is read from the map. The next statement copies x into y even when the key is
		// missing, so with a range of 2.5 both end at 2.5, and with no key y takes whatever x
		// already held.
		assignValueIfExist("objects.acid_explosive_1.range", ref GamePlay.ExplosiveSettings.getSettings(1063).leak_of_acid_area.x, data);
		GamePlay.ExplosiveSettings.getSettings(1063).leak_of_acid_area.y = GamePlay.ExplosiveSettings.getSettings(1063).leak_of_acid_area.x; // значения одинаковы всегда
		#endregion

		#region Emp_barrel_settings
		// For this id, range fills range_of_explosion_wave rather than range_of_explosion, and
		// stun_time fills lifetime.
		assignValueIfExist("objects.emp_explosive_1.range", ref GamePlay.ExplosiveSettings.getSettings(1062).range_of_explosion_wave, data);
		assignValueIfExist("objects.emp_explosive_1.shield_power", ref GamePlay.ExplosiveSettings.getSettings(1062).shield_power, data);
		assignValueIfExist("objects.emp_explosive_1.power", ref GamePlay.ExplosiveSettings.getSettings(1062).explosion_power, data);
		assignValueIfExist("objects.emp_explosive_1.stun_time", ref GamePlay.ExplosiveSettings.getSettings(1062).lifetime, data);
		#endregion

		// The two message delays are independent statics on MessageBox and are matched by the keys
		// exactly as written.
		assignValueIfExist("messages.message_delay", ref MessageBox.MessageDelay, data);
		assignValueIfExist("messages.letter_delay", ref MessageBox.LeterDelay, data);

		// The two loot energy keys fill the first two slots of LOOT_ENERGY_VALUES_LIMITS, so that
		// array needs at least two entries or the ref indexing throws.
		assignValueIfExist("loot.energy.2min", ref LootControl.LOOT_ENERGY_VALUES_LIMITS[0], data);
		assignValueIfExist("loot.energy.3min", ref LootControl.LOOT_ENERGY_VALUES_LIMITS[1], data);
		assignValueIfExist("player.stats.revive_immortality", ref GamePlay.Revive.REVIVE_TIME_GOD_MODE, data);
		assignValueIfExist("objects.friendlyfire", ref GamePlay.Player.FRIENDLY_FIRE, data);
		
		// Item effects are only added here. A value of 1 calls addPerItemEffect with the key text
		// itself; 0 or a missing key does nothing, so this method never removes an effect added by
		// an earlier call.
		if(data.ContainsKey("player.item.flamingshoes") && int.TryParse(data["player.item.flamingshoes"], out dataI) && dataI == 1){
			MainSwitchController.addPerItemEffect("player.item.flamingshoes");
		}
		if(data.ContainsKey("player.item.flamingshoulders") && int.TryParse(data["player.item.flamingshoulders"], out dataI) && dataI == 1){
			MainSwitchController.addPerItemEffect("player.item.flamingshoulders");
		}

		// The propane_tank_2 keys are applied to two ids, 313 and 156, so both receive the same
		// range, power and shield power. The propane_tank_1 keys go only to id 270.
		assignValueIfExist("objects.propane_tank_1.range", ref GamePlay.ExplosiveSettings.getSettings(270).range_of_explosion, data);
		assignValueIfExist("objects.propane_tank_2.range", ref GamePlay.ExplosiveSettings.getSettings(313).range_of_explosion, data);
		assignValueIfExist("objects.propane_tank_2.range", ref GamePlay.ExplosiveSettings.getSettings(156).range_of_explosion, data);
		assignValueIfExist("objects.propane_tank_1.power", ref GamePlay.ExplosiveSettings.getSettings(270).explosion_power, data);
		assignValueIfExist("objects.propane_tank_1.shield_power", ref GamePlay.ExplosiveSettings.getSettings(270).shield_power, data);
		assignValueIfExist("objects.propane_tank_2.power", ref GamePlay.ExplosiveSettings.getSettings(313).explosion_power, data);
		assignValueIfExist("objects.propane_tank_2.shield_power", ref GamePlay.ExplosiveSettings.getSettings(313).shield_power, data);
		assignValueIfExist("objects.propane_tank_2.power", ref GamePlay.ExplosiveSettings.getSettings(156).explosion_power, data);
		assignValueIfExist("objects.propane_tank_2.shield_power", ref GamePlay.ExplosiveSettings.getSettings(156).shield_power, data);
		
		// Trap damage and autocollect range are single static fields on GamePlay classes, not
		// arrays.
		assignValueIfExist("objects.trap.damage", ref GamePlay.GameElements.TRAP_DAMAGE, data);
		assignValueIfExist("player.autocollect.range", ref GamePlay.Player.AUTOCOLLECT_RANGE, data);
		assignValueIfExist("player.drain.attackslow_power", ref DevicesLevelValues.DRAIN_SLOW_ATTACK_SPEED, data);
		
		assignValueIfExist("weapon.earth_attackslow.power", ref DevicesLevelValues.EARTH_SNARE_ATTACK_SPEED, data);
		
		// Health and shield regen are read as separate groups. Each field keeps its old value when
		// its own key is missing, even if other keys of the same group are present.
		assignValueIfExist("player.regen.hp.enabled", ref GameGlobalVariables.Regen.HP_REGEN_ENABLED, data);
		assignValueIfExist("player.regen.hp.max", ref GameGlobalVariables.Regen.HP_MAX_REGEN, data);
		assignValueIfExist("player.regen.hp.power", ref GameGlobalVariables.Regen.HP_REGEN_PER_SECOND, data);
		
		assignValueIfExist("player.regen.shield.enabled", ref GameGlobalVariables.Regen.SHIELD_REGEN_ENABLED, data);
		assignValueIfExist("player.regen.shield.max", ref GameGlobalVariables.Regen.SHIELD_MAX_REGEN, data);
		assignValueIfExist("player.regen.shield.power", ref GameGlobalVariables.Regen.SHIELD_REGEN_PER_SECOND, data);
		assignValueIfExist("player.regen.shield.efficiency", ref GameGlobalVariables.Regen.SHIELD_REGEN_EFFICIENCY, data);
		
		// The bugmine countdown and trigger range are read first, because the trigger range is
		// clamped right after it is read.
		assignValueIfExist("enemies.bugmine_explosion.countdown", ref GamePlay.Enemy.HybridTrap.EXPLOSION_DELAY, data);
		assignValueIfExist("enemies.bugmine_target.range", ref GamePlay.Enemy.HybridTrap.START_EXPLOSION_RANGE, data);
		
		// The minimum trigger range is the diagonal of a 1 by 1 square plus 0.2, about 1.414 + 0.2
		// = 1.614.
		float diag_dist = Mathf.Sqrt(2) + 0.2f;
		// The clamp runs whether or not the range key was present, so a configured 1.0 ends as
		// about 1.614 and 3.0 is kept. None of the bugmine keys after it touch this field.
		if(GamePlay.Enemy.HybridTrap.START_EXPLOSION_RANGE < diag_dist) GamePlay.Enemy.HybridTrap.START_EXPLOSION_RANGE = diag_dist;
		
		// The remaining bugmine values, such as speed, explosion power and range, score, health
		// and energy drop, are single fields on HybridTrap with no clamping.
		assignValueIfExist("enemies.bugmine.runspeed", ref GamePlay.Enemy.HybridTrap.RUN_SPEED, data);

		assignValueIfExist("enemies.bugmine_explosion.power", ref GamePlay.Enemy.HybridTrap.EXPLOSION_POWER, data);
		assignValueIfExist("enemies.bugmine_explosion.range", ref GamePlay.Enemy.HybridTrap.EXPLOSION_RANGE, data);

		assignValueIfExist("enemies.bugmine_energy.score", ref GamePlay.Enemy.HybridTrap.SCORE, data);
		assignValueIfExist("enemies.bugmine.health", ref GamePlay.Enemy.HybridTrap.HEALTH, data);
		assignValueIfExist("enemies.bugmine_energy.loot", ref GamePlay.Enemy.HybridTrap.ENERGY_DROP, data);

		assignValueIfExist("objects.rail_trap_outland.damage", ref GamePlay.GameElements.RAIL_TRAP_DMG_PER_SECOND, data);
		
		// The three hit cooldowns are separate statics on GamePlay.Enemy, each set only by its own
		// key.
		assignValueIfExist("player.small.hit.cooldown", ref GamePlay.Enemy.SMALL_COOLDOWN_TIME, data);
		assignValueIfExist("player.medium.hit.cooldown", ref GamePlay.Enemy.MEDIUM_COOLDOWN_TIME, data);
		assignValueIfExist("player.strong.hit.cooldown", ref GamePlay.Enemy.STRONG_COOLDOWN_TIME, data);
		
		// Energy is parsed inline with the same culture and number style as the float helper,
		// because one value feeds two fields. ENERGY and MAX_ENERGY end equal, so 250 gives 250 of
		// 250.
		dataF = 0;
		if(data.ContainsKey("player.stats.energy") && float.TryParse(data["player.stats.energy"], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dataF)){
			GameGlobalVariables.LevelStats.ENERGY = dataF;
			GameGlobalVariables.LevelStats.MAX_ENERGY = dataF;
		}
	
		// The shield value goes into the SHIELD_POWER slot for the current SHIELD_LEVEL, into the
		// player's current shield and into MAX_SHIELD, with the chained assignment running right
		// to left. Only that one slot of SHIELD_POWER changes, so SHIELD_LEVEL must already hold
		// the intended level.
		dataF = 0f;
		if(data.ContainsKey("player.stats.shield") && float.TryParse(data["player.stats.shield"], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dataF)){
			GameGlobalVariables.Shield.PLAYERS_CURRENT_SHIELD_POWER = DevicesLevelValues.SHIELD_POWER[ DevicesLevelValues.SHIELD_LEVEL ] = dataF;
			GameGlobalVariables.Shield.MAX_SHIELD = dataF;
			
			if( GameGlobalVariables.Shield.MAX_SHIELD < GameGlobalVariables.Shield.PLAYERS_CURRENT_SHIELD_POWER ) GameGlobalVariables.Shield.MAX_SHIELD = GameGlobalVariables.Shield.PLAYERS_CURRENT_SHIELD_POWER;
		}
		
		// Melee and ranged protection are separate fields, so a map may set one and leave the
		// other at its prior value.
		assignValueIfExist("player.stats.melee_protection", ref DevicesLevelValues.PROTECTION_POWER_MELEE, data);
		assignValueIfExist("player.stats.projectile_protection", ref DevicesLevelValues.PROTECTION_POWER_RANGED, data);

		assignValueIfExist("player.stats.speed", ref GamePlay.Player.RUN_SPEED, data);
		
		// Energy knot health and score keys are suffixed _02 to _04 for later variants and map to
		// separately named fields, not to array slots.
		assignValueIfExist("enemies.energyknot.health", ref GamePlay.Enemy.ENERGY_KNOT_01_MAX_HEALTH, data);
		assignValueIfExist("enemies.energyknot.energy.score", ref GamePlay.Score.SCORE_ON_ENERGY_KNOT_01_KILLED_ADDVALUE, data);
		
		assignValueIfExist("enemies.energyknot_02.health", ref GamePlay.Enemy.ENERGY_KNOT_02_MAX_HEALTH, data);
		assignValueIfExist("enemies.energyknot_02.energy.score", ref GamePlay.Score.SCORE_ON_ENERGY_KNOT_02_KILLED_ADDVALUE, data);
		
		assignValueIfExist("enemies.energyknot_03.health", ref GamePlay.Enemy.ENERGY_KNOT_03_MAX_HEALTH, data);
		
		// The default turn speed is copied into every slot of ROBOT01_TIME_TO_CHANGE_VIEW_SIDE,
		// but only when the value rounds to more than 0: 0.4 rounds to 0 and is ignored, while 0.6
		// rounds to 1 and 0.6 itself is stored. The per-turret turnspeed keys come later, so they
		// override single slots afterwards.
		dataF = 0;
		if(data.ContainsKey("enemies.default.turnspeed") && float.TryParse(data["enemies.default.turnspeed"], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dataF) && (int) Mathf.Round(dataF)>0){
			for(int i = 0 ; i < GamePlay.Enemy.ROBOT01_TIME_TO_CHANGE_VIEW_SIDE.Length; i ++){
				GamePlay.Enemy.ROBOT01_TIME_TO_CHANGE_VIEW_SIDE[i] = dataF;
			}
		}
		
		// Reading energyknot_03's score after the turn-speed block does not affect either one.
		// Only keys that reach the same field depend on order.
		assignValueIfExist("enemies.energyknot_03.energy.score", ref GamePlay.Score.SCORE_ON_ENERGY_KNOT_03_KILLED_ADDVALUE, data);
		assignValueIfExist("enemies.energyknot_04.health", ref GamePlay.Enemy.ENERGY_KNOT_04_MAX_HEALTH, data);
		assignValueIfExist("enemies.energyknot_04.energy.score", ref GamePlay.Score.SCORE_ON_ENERGY_KNOT_04_KILLED_ADDVALUE, data);
		
		// Turret keys without a numeric suffix configure slot 0 of each per-variant array. The
		// loop below covers the suffixed variants.
		assignValueIfExist("enemies.turret.attack.range", ref GamePlay.Enemy.ROBOT01_START_SHOOTING_DISTANCE[0], data);
		assignValueIfExist("enemies.turret.shield", ref GamePlay.Enemy.ROBOT_01_SHIELD_ENERGY[0], data);
		assignValueIfExist("enemies.turret.support.range", ref GamePlay.Enemy.ROBOT_01_SUPPORT_RADIUS[0], data);
		assignValueIfExist("enemies.turret.ammo_power", ref GamePlay.Enemy.ROBOT01FIREPOWER[0], data);
		assignValueIfExist("enemies.turret.health", ref GamePlay.Enemy.ROBOT01_MAX_HEALTH[0], data);
		assignValueIfExist("enemies.turret.energy.score", ref GamePlay.Score.SCORE_ON_ROBOT01_KILLED_ADDVALUE[0], data);
		assignValueIfExist("enemies.turret.reactiontime", ref GamePlay.Enemy.REACTION_DELAY_ROBOT01[0], data);
		assignValueIfExist("enemies.turret.sight.length", ref GamePlay.Enemy.RobotLoS.ROBOT01_VIEW_TILE_DISTANCE[0], data);
		assignValueIfExist("enemies.turret.sight.width", ref GamePlay.Enemy.RobotLoS.ROBOT01_WIDTH_TILE_DISTANCE[0], data);
		assignValueIfExist("enemies.turret.attack_strength", ref GamePlay.Enemy.ROBOT_01_ATTACK_POWER_FOR_GET_HIT[0], data);
		assignValueIfExist("enemies.turret.attack_interval", ref GamePlay.Enemy.ROBOT01_ATTACK_INTERVAL[0], data);
		// The four-argument form can bind only to the sFloat overload, the only one with a fourth
		// parameter, so ROBOT01_ENERGY_DROP holds sFloat values. The other calls passing 0f as a
		// fourth argument likewise target sFloat storage.
		assignValueIfExist("enemies.turret.energy.loot", ref GamePlay.Enemy.ROBOT01_ENERGY_DROP[0],data,0f);
		// This per-turret turn speed is written after the default loop above, so it replaces the
		// default in slot 0 whenever its key is present.
		assignValueIfExist("enemies.turret.turnspeed", ref GamePlay.Enemy.ROBOT01_TIME_TO_CHANGE_VIEW_SIDE[0], data);
		assignValueIfExist("enemies.turret.shield_max_recharged", ref GamePlay.Enemy.ROBOT_01_SHIELD_MAX_ENERGY[0], data);
		assignValueIfExist("enemies.turret.projectile_speed", ref GamePlay.Enemy.ROBOT_01_PROJECTILE_SPEED[0], data);


		// roboId 2 to 9 builds the keys turret_02 to turret_09 and writes slots 1 to 8, so each
		// array here needs at least 9 entries. The suffix is the text _0 followed by the number,
		// so a bound of 11 would look up turret_010, not turret_10.
		for(int roboId = 2; roboId < 10; roboId++){
			assignValueIfExist("enemies.turret_0"+roboId.ToString()+".projectile_speed", ref GamePlay.Enemy.ROBOT_01_PROJECTILE_SPEED[roboId-1], data);
			assignValueIfExist("enemies.turret_0"+roboId.ToString()+".energy.loot", ref GamePlay.Enemy.ROBOT01_ENERGY_DROP[roboId-1],data,0f);
			assignValueIfExist("enemies.turret_0"+roboId.ToString()+".attack.range", ref GamePlay.Enemy.ROBOT01_START_SHOOTING_DISTANCE[roboId-1], data);
			assignValueIfExist("enemies.turret_0"+roboId.ToString()+".shield", ref GamePlay.Enemy.ROBOT_01_SHIELD_ENERGY[roboId-1], data);
			assignValueIfExist("enemies.turret_0"+roboId.ToString()+".support.range", ref GamePlay.Enemy.ROBOT_01_SUPPORT_RADIUS[roboId-1], data);
			assignValueIfExist("enemies.turret_0"+roboId.ToString()+".ammo_power", ref GamePlay.Enemy.ROBOT01FIREPOWER[roboId-1], data);
			assignValueIfExist("enemies.turret_0"+roboId.ToString()+".health", ref GamePlay.Enemy.ROBOT01_MAX_HEALTH[roboId-1], data);
			assignValueIfExist("enemies.turret_0"+roboId.ToString()+".energy.score", ref GamePlay.Score.SCORE_ON_ROBOT01_KILLED_ADDVALUE[roboId-1], data);
			assignValueIfExist("enemies.turret_0"+roboId.ToString()+".reactiontime", ref GamePlay.Enemy.REACTION_DELAY_ROBOT01[roboId-1], data);
			assignValueIfExist("enemies.turret_0"+roboId.ToString()+".sight.length", ref GamePlay.Enemy.RobotLoS.ROBOT01_VIEW_TILE_DISTANCE[roboId-1], data);
			assignValueIfExist("enemies.turret_0"+roboId.ToString()+".sight.width", ref GamePlay.Enemy.RobotLoS.ROBOT01_WIDTH_TILE_DISTANCE[roboId-1], data);
			assignValueIfExist("enemies.turret_0"+roboId.ToString()+".attack_strength", ref GamePlay.Enemy.ROBOT_01_ATTACK_POWER_FOR_GET_HIT[roboId-1], data);
			assignValueIfExist("enemies.turret_0"+roboId.ToString()+".attack_interval", ref GamePlay.Enemy.ROBOT01_ATTACK_INTERVAL[roboId-1], data);
			// Like slot 0, slots 1 to 8 take their per-turret turn speed after the default loop,
			// so per-variant keys win over the default.
			assignValueIfExist("enemies.turret_0"+roboId.ToString()+".turnspeed", ref GamePlay.Enemy.ROBOT01_TIME_TO_CHANGE_VIEW_SIDE[roboId-1], data);
			assignValueIfExist("enemies.turret_0"+roboId.ToString()+".shield_max_recharged", ref GamePlay.Enemy.ROBOT_01_SHIELD_MAX_ENERGY[roboId-1], data);
		}

		
		// Scout keys without a suffix fill slot 0 and include runspeed and runspeed_attacking,
		// which the turret keys lack.
		assignValueIfExist("enemies.scout.shield", ref GamePlay.Enemy.ROBOT_04_SHIELD_ENERGY[0], data);
		assignValueIfExist("enemies.scout.support.range", ref GamePlay.Enemy.ROBOT_04_SUPPORT_RADIUS[0], data);
		assignValueIfExist("enemies.scout.attack", ref GamePlay.Enemy.ROBOT04FIREPOWER[0], data);
		assignValueIfExist("enemies.scout.health", ref GamePlay.Enemy.ROBOT04_MAX_HEALTH[0], data);
		assignValueIfExist("enemies.scout.energy.score", ref GamePlay.Score.SCORE_ON_ROBOT04_KILLED_ADDVALUE[0], data);
		assignValueIfExist("enemies.scout.reactiontime", ref GamePlay.Enemy.REACTION_DELAY_ROBOT04[0], data);
		assignValueIfExist("enemies.scout.sight.length", ref GamePlay.Enemy.RobotLoS.ROBOT04_VIEW_TILE_DISTANCE[0], data);
		assignValueIfExist("enemies.scout.sight.width", ref GamePlay.Enemy.RobotLoS.ROBOT04_WIDTH_TILE_DISTANCE[0], data);
		assignValueIfExist("enemies.scout.runspeed", ref GamePlay.Enemy.ROBOT04RUNSPEED[0], data);
		assignValueIfExist("enemies.scout.runspeed_attacking", ref GamePlay.Enemy.ROBOT_04_SPEED_UP_FACTOR[0], data);
		assignValueIfExist("enemies.scout.attack_strength", ref GamePlay.Enemy.ROBOT_04_ATTACK_POWER_FOR_GET_HIT[0], data);
		assignValueIfExist("enemies.scout.attack_interval", ref GamePlay.Enemy.ROBOT04_ATTACK_INTERVAL[0], data);
		assignValueIfExist("enemies.scout.attack_speed", ref GamePlay.Enemy.ROBOT04_ATTACK_SPEED[0],data);
		
		assignValueIfExist("enemies.scout.energy.loot", ref GamePlay.Enemy.ROBOT04_ENERGY_DROP[0],data,0f);
		
		assignValueIfExist("enemies.scout.shield_max_recharged", ref GamePlay.Enemy.ROBOT_04_SHIELD_MAX_ENERGY[0], data);

		// roboId 2 to 7 covers scout_02 to scout_07 in slots 1 to 6, so the scout arrays need at
		// least 7 entries, two fewer than the turret, bigbot and priest loops need.
		for(int roboId = 2; roboId < 8; roboId++){
			assignValueIfExist("enemies.scout_0"+roboId.ToString()+".energy.loot", ref GamePlay.Enemy.ROBOT04_ENERGY_DROP[roboId-1],data,0f);
			assignValueIfExist("enemies.scout_0"+roboId.ToString()+".shield", ref GamePlay.Enemy.ROBOT_04_SHIELD_ENERGY[roboId-1], data);
			assignValueIfExist("enemies.scout_0"+roboId.ToString()+".support.range", ref GamePlay.Enemy.ROBOT_04_SUPPORT_RADIUS[roboId-1], data);
			assignValueIfExist("enemies.scout_0"+roboId.ToString()+".health", ref GamePlay.Enemy.ROBOT04_MAX_HEALTH[roboId-1], data);
			assignValueIfExist("enemies.scout_0"+roboId.ToString()+".energy.score", ref GamePlay.Score.SCORE_ON_ROBOT04_KILLED_ADDVALUE[roboId-1], data);
			assignValueIfExist("enemies.scout_0"+roboId.ToString()+".reactiontime", ref GamePlay.Enemy.REACTION_DELAY_ROBOT04[roboId-1], data);
			assignValueIfExist("enemies.scout_0"+roboId.ToString()+".sight.length", ref GamePlay.Enemy.RobotLoS.ROBOT04_VIEW_TILE_DISTANCE[roboId-1], data);
			assignValueIfExist("enemies.scout_0"+roboId.ToString()+".sight.width", ref GamePlay.Enemy.RobotLoS.ROBOT04_WIDTH_TILE_DISTANCE[roboId-1], data);
			assignValueIfExist("enemies.scout_0"+roboId.ToString()+".attack_strength", ref GamePlay.Enemy.ROBOT_04_ATTACK_POWER_FOR_GET_HIT[roboId-1], data);
			assignValueIfExist("enemies.scout_0"+roboId.ToString()+".attack_interval", ref GamePlay.Enemy.ROBOT04_ATTACK_INTERVAL[roboId-1], data);
			assignValueIfExist("enemies.scout_0"+roboId.ToString()+".runspeed", ref GamePlay.Enemy.ROBOT04RUNSPEED[roboId-1], data);
			assignValueIfExist("enemies.scout_0"+roboId.ToString()+".runspeed_attacking", ref GamePlay.Enemy.ROBOT_04_SPEED_UP_FACTOR[roboId-1], data);
			assignValueIfExist("enemies.scout_0"+roboId.ToString()+".attack_speed", ref GamePlay.Enemy.ROBOT04_ATTACK_SPEED[roboId-1],data);
			assignValueIfExist("enemies.scout_0"+roboId.ToString()+".attack", ref GamePlay.Enemy.ROBOT04FIREPOWER[roboId-1], data);
			assignValueIfExist("enemies.scout_0"+roboId.ToString()+".shield_max_recharged", ref GamePlay.Enemy.ROBOT_04_SHIELD_MAX_ENERGY[roboId-1], data);
		}
		
		// Slot 0 of the bigbot arrays also takes melee values, under keys spelled meele, which the
		// lookups match exactly as written.
		assignValueIfExist("enemies.bigbot.shield", ref GamePlay.Enemy.ROBOT_03_SHIELD_ENERGY[0], data);
		assignValueIfExist("enemies.bigbot.support.range", ref GamePlay.Enemy.ROBOT_03_SUPPORT_RADIUS[0], data);
		assignValueIfExist("enemies.bigbot.attack", ref GamePlay.Enemy.ROBOT03FIREPOWER[0], data);
		assignValueIfExist("enemies.bigbot.health", ref GamePlay.Enemy.ROBOT03_MAX_HEALTH[0], data);
		assignValueIfExist("enemies.bigbot.energy.score", ref GamePlay.Score.SCORE_ON_ROBOT03_KILLED_ADDVALUE[0], data);
		assignValueIfExist("enemies.bigbot.reactiontime", ref GamePlay.Enemy.REACTION_DELAY_ROBOT03[0], data);
		assignValueIfExist("enemies.bigbot.sight.length", ref GamePlay.Enemy.RobotLoS.ROBOT03_VIEW_TILE_DISTANCE[0], data);
		assignValueIfExist("enemies.bigbot.sight.width", ref GamePlay.Enemy.RobotLoS.ROBOT03_WIDTH_TILE_DISTANCE[0], data);
		assignValueIfExist("enemies.bigbot.shield_max_recharged", ref GamePlay.Enemy.ROBOT_03_SHIELD_MAX_ENERGY[0], data);
		assignValueIfExist("enemies.bigbot.runspeed_attacking", ref GamePlay.Enemy.ROBOT_03_SPEED_UP_FACTOR[0], data);
		assignValueIfExist("enemies.bigbot.projectile_power", ref GamePlay.Enemy.ROBOT03_PROJECTILE_POWER[0], data);
		assignValueIfExist("enemies.bigbot.attack.range", ref GamePlay.Enemy.ROBOT03_START_SHOOTING_DISTANCE[0], data);
		assignValueIfExist("enemies.bigbot.attack_strength", ref GamePlay.Enemy.ROBOT_03_ATTACK_POWER_FOR_GET_HIT[0], data);
		assignValueIfExist("enemies.bigbot.attack_interval", ref GamePlay.Enemy.ROBOT03_ATTACK_INTERVAL[0], data);
		assignValueIfExist("enemies.bigbot.attack_speed", ref GamePlay.Enemy.ROBOT_03_ATTACK_TYPE[0], data);
		assignValueIfExist("enemies.bigbot.meele.attack_strength", ref GamePlay.Enemy.ROBOT_03_MELEE_ATTACK_POWER_FOR_GET_HIT[0], data);
		assignValueIfExist("enemies.bigbot.meele.attack_interval", ref GamePlay.Enemy.ROBOT03_MELEE_ATTACK_INTERVAL[0], data);
		assignValueIfExist("enemies.bigbot.meele.attack_speed", ref GamePlay.Enemy.ROBOT03_MELEE_ATTACK_SPEED[0],data);
		assignValueIfExist("enemies.bigbot.meele.attack", ref GamePlay.Enemy.ROBOT03_MELEE_FIREPOWER[0],data);
		assignValueIfExist("enemies.bigbot.energy.loot", ref GamePlay.Enemy.ROBOT03_ENERGY_DROP[0],data,0f);

		// bigbot_02 to bigbot_09 fill slots 1 to 8, so each bigbot array needs at least 9 entries.
		// A variant's melee and ranged values come from separate keys.
		for(int roboId =2; roboId <10;roboId ++){
			assignValueIfExist("enemies.bigbot_0"+roboId.ToString()+".energy.loot", ref GamePlay.Enemy.ROBOT03_ENERGY_DROP[roboId-1],data,0f);
			assignValueIfExist("enemies.bigbot_0"+roboId.ToString()+".shield", ref GamePlay.Enemy.ROBOT_03_SHIELD_ENERGY[roboId-1], data);
			assignValueIfExist("enemies.bigbot_0"+roboId.ToString()+".support.range", ref GamePlay.Enemy.ROBOT_03_SUPPORT_RADIUS[roboId-1], data);
			assignValueIfExist("enemies.bigbot_0"+roboId.ToString()+".health", ref GamePlay.Enemy.ROBOT03_MAX_HEALTH[roboId-1], data);
			assignValueIfExist("enemies.bigbot_0"+roboId.ToString()+".energy.score", ref GamePlay.Score.SCORE_ON_ROBOT03_KILLED_ADDVALUE[roboId-1], data);
			assignValueIfExist("enemies.bigbot_0"+roboId.ToString()+".reactiontime", ref GamePlay.Enemy.REACTION_DELAY_ROBOT03[roboId-1], data);
			assignValueIfExist("enemies.bigbot_0"+roboId.ToString()+".sight.length", ref GamePlay.Enemy.RobotLoS.ROBOT03_VIEW_TILE_DISTANCE[roboId-1], data);
			assignValueIfExist("enemies.bigbot_0"+roboId.ToString()+".sight.width", ref GamePlay.Enemy.RobotLoS.ROBOT03_WIDTH_TILE_DISTANCE[roboId-1], data);
			assignValueIfExist("enemies.bigbot_0"+roboId.ToString()+".attack_strength", ref GamePlay.Enemy.ROBOT_03_ATTACK_POWER_FOR_GET_HIT[roboId-1], data);
			assignValueIfExist("enemies.bigbot_0"+roboId.ToString()+".attack_interval", ref GamePlay.Enemy.ROBOT03_ATTACK_INTERVAL[roboId-1], data);
			assignValueIfExist("enemies.bigbot_0"+roboId.ToString()+".runspeed_attacking", ref GamePlay.Enemy.ROBOT_03_SPEED_UP_FACTOR[roboId-1], data);
			assignValueIfExist("enemies.bigbot_0"+roboId.ToString()+".attack_speed", ref GamePlay.Enemy.ROBOT03_ATTACK_SPEED[roboId-1],data);
			assignValueIfExist("enemies.bigbot_0"+roboId.ToString()+".attack", ref GamePlay.Enemy.ROBOT03FIREPOWER[roboId-1], data);
			assignValueIfExist("enemies.bigbot_0"+roboId.ToString()+".projectile_power", ref GamePlay.Enemy.ROBOT03_PROJECTILE_POWER[roboId-1], data);
			assignValueIfExist("enemies.bigbot_0"+roboId.ToString()+".attack.range", ref GamePlay.Enemy.ROBOT03_START_SHOOTING_DISTANCE[roboId-1], data);
			assignValueIfExist("enemies.bigbot_0"+roboId.ToString()+".meele.attack_strength", ref GamePlay.Enemy.ROBOT_03_MELEE_ATTACK_POWER_FOR_GET_HIT[roboId-1], data);
			assignValueIfExist("enemies.bigbot_0"+roboId.ToString()+".meele.attack_interval", ref GamePlay.Enemy.ROBOT03_MELEE_ATTACK_INTERVAL[roboId-1], data);
			assignValueIfExist("enemies.bigbot_0"+roboId.ToString()+".meele.attack_speed", ref GamePlay.Enemy.ROBOT03_MELEE_ATTACK_SPEED[roboId-1],data);
			assignValueIfExist("enemies.bigbot_0"+roboId.ToString()+".meele.attack", ref GamePlay.Enemy.ROBOT03_MELEE_FIREPOWER[roboId-1],data);
			assignValueIfExist("enemies.bigbot_0"+roboId.ToString()+".shield_max_recharged", ref GamePlay.Enemy.ROBOT_03_SHIELD_MAX_ENERGY[roboId-1], data);
		}
		
		// The dummy bigbot has single health and score fields rather than per-variant arrays.
		assignValueIfExist("enemies.bigbot_dummy.health", ref GamePlay.Enemy.ROBOT03_DUMMY_MAX_HEALTH, data);
		assignValueIfExist("enemies.bigbot_dummy.energy.score", ref GamePlay.Score.SCORE_ON_ROBOT03_DUMMY, data);
		
		// Unsuffixed priest keys fill slot 0, in the same pattern as the scout block.
		assignValueIfExist("enemies.priest.shield", ref GamePlay.Enemy.ROBOT_02_SHIELD_ENERGY[0], data);
		assignValueIfExist("enemies.priest.support.range", ref GamePlay.Enemy.ROBOT_02_SUPPORT_RADIUS[0], data);
		assignValueIfExist("enemies.priest.attack", ref GamePlay.Enemy.ROBOT02FIREPOWER[0], data);
		assignValueIfExist("enemies.priest.health", ref GamePlay.Enemy.ROBOT02_MAX_HEALTH[0], data);
		assignValueIfExist("enemies.priest.energy.score", ref GamePlay.Score.SCORE_ON_ROBOT02_KILLED_ADDVALUE[0], data);
		assignValueIfExist("enemies.priest.reactiontime", ref GamePlay.Enemy.REACTION_DELAY_ROBOT02[0], data);
		assignValueIfExist("enemies.priest.sight.length", ref GamePlay.Enemy.RobotLoS.ROBOT02_VIEW_TILE_DISTANCE[0], data);
		assignValueIfExist("enemies.priest.sight.width", ref GamePlay.Enemy.RobotLoS.ROBOT02_WIDTH_TILE_DISTANCE[0], data);
		assignValueIfExist("enemies.priest.runspeed", ref GamePlay.Enemy.ROBOT02RUNSPEED[0], data);
		assignValueIfExist("enemies.priest.runspeed_attacking", ref GamePlay.Enemy.ROBOT_02_SPEED_UP_FACTOR[0], data);
		assignValueIfExist("enemies.priest.attack_strength", ref GamePlay.Enemy.ROBOT_02_ATTACK_POWER_FOR_GET_HIT[0], data);
		assignValueIfExist("enemies.priest.attack_interval", ref GamePlay.Enemy.ROBOT02_ATTACK_INTERVAL[0], data);
		assignValueIfExist("enemies.priest.attack_speed", ref GamePlay.Enemy.ROBOT02_ATTACK_SPEED[0],data);
		
		assignValueIfExist("enemies.priest.energy.loot", ref GamePlay.Enemy.ROBOT02_ENERGY_DROP[0],data,0f);
		
		assignValueIfExist("enemies.priest.shield_max_recharged", ref GamePlay.Enemy.ROBOT_02_SHIELD_MAX_ENERGY[0], data);

		// priest_02 to priest_09 fill slots 1 to 8, so the priest arrays need at least 9 entries.
		for(int roboId = 2; roboId < 10; roboId++){
			assignValueIfExist("enemies.priest_0"+roboId.ToString()+".energy.loot", ref GamePlay.Enemy.ROBOT02_ENERGY_DROP[roboId-1],data,0f);
			assignValueIfExist("enemies.priest_0"+roboId.ToString()+".shield", ref GamePlay.Enemy.ROBOT_02_SHIELD_ENERGY[roboId-1], data);
			assignValueIfExist("enemies.priest_0"+roboId.ToString()+".support.range", ref GamePlay.Enemy.ROBOT_02_SUPPORT_RADIUS[roboId-1], data);
			assignValueIfExist("enemies.priest_0"+roboId.ToString()+".health", ref GamePlay.Enemy.ROBOT02_MAX_HEALTH[roboId-1], data);
			assignValueIfExist("enemies.priest_0"+roboId.ToString()+".energy.score", ref GamePlay.Score.SCORE_ON_ROBOT02_KILLED_ADDVALUE[roboId-1], data);
			assignValueIfExist("enemies.priest_0"+roboId.ToString()+".reactiontime", ref GamePlay.Enemy.REACTION_DELAY_ROBOT02[roboId-1], data);
			assignValueIfExist("enemies.priest_0"+roboId.ToString()+".sight.length", ref GamePlay.Enemy.RobotLoS.ROBOT02_VIEW_TILE_DISTANCE[roboId-1], data);
			assignValueIfExist("enemies.priest_0"+roboId.ToString()+".sight.width", ref GamePlay.Enemy.RobotLoS.ROBOT02_WIDTH_TILE_DISTANCE[roboId-1], data);
			assignValueIfExist("enemies.priest_0"+roboId.ToString()+".attack_strength", ref GamePlay.Enemy.ROBOT_02_ATTACK_POWER_FOR_GET_HIT[roboId-1], data);
			assignValueIfExist("enemies.priest_0"+roboId.ToString()+".attack_interval", ref GamePlay.Enemy.ROBOT02_ATTACK_INTERVAL[roboId-1], data);
			assignValueIfExist("enemies.priest_0"+roboId.ToString()+".runspeed", ref GamePlay.Enemy.ROBOT02RUNSPEED[roboId-1], data);
			assignValueIfExist("enemies.priest_0"+roboId.ToString()+".runspeed_attacking", ref GamePlay.Enemy.ROBOT_02_SPEED_UP_FACTOR[roboId-1], data);
			assignValueIfExist("enemies.priest_0"+roboId.ToString()+".attack_speed", ref GamePlay.Enemy.ROBOT02_ATTACK_SPEED[roboId-1],data);
			assignValueIfExist("enemies.priest_0"+roboId.ToString()+".attack", ref GamePlay.Enemy.ROBOT02FIREPOWER[roboId-1], data);
			assignValueIfExist("enemies.priest_0"+roboId.ToString()+".shield_max_recharged", ref GamePlay.Enemy.ROBOT_02_SHIELD_MAX_ENERGY[roboId-1], data);
		}

		// The overseer loop starts at 1, so overseer_01 and overseer_02 fill slots 0 and 1. Unlike
		// the types above, there is no unsuffixed overseer key.
		for(int roboId =1; roboId < 3; roboId ++){
			assignValueIfExist("enemies.overseer_0"+roboId.ToString()+".energy.loot", ref GamePlay.Enemy.ROBOT05_ENERGY_DROP[roboId-1],data,0f);
			assignValueIfExist("enemies.overseer_0"+roboId.ToString()+".shield", ref GamePlay.Enemy.ROBOT_05_SHIELD_ENERGY[roboId-1], data);
			assignValueIfExist("enemies.overseer_0"+roboId.ToString()+".support.range", ref GamePlay.Enemy.ROBOT_05_SUPPORT_RADIUS[roboId-1], data);
			assignValueIfExist("enemies.overseer_0"+roboId.ToString()+".health", ref GamePlay.Enemy.ROBOT05_MAX_HEALTH[roboId-1], data);
			assignValueIfExist("enemies.overseer_0"+roboId.ToString()+".energy.score", ref GamePlay.Score.SCORE_ON_ROBOT05_KILLED_ADDVALUE[roboId-1], data);
			assignValueIfExist("enemies.overseer_0"+roboId.ToString()+".reactiontime", ref GamePlay.Enemy.REACTION_DELAY_ROBOT05[roboId-1], data);
			assignValueIfExist("enemies.overseer_0"+roboId.ToString()+".sight.length", ref GamePlay.Enemy.RobotLoS.ROBOT05_VIEW_TILE_DISTANCE[roboId-1], data);
			assignValueIfExist("enemies.overseer_0"+roboId.ToString()+".sight.width", ref GamePlay.Enemy.RobotLoS.ROBOT05_WIDTH_TILE_DISTANCE[roboId-1], data);
			assignValueIfExist("enemies.overseer_0"+roboId.ToString()+".attack_strength", ref GamePlay.Enemy.ROBOT_05_ATTACK_POWER_FOR_GET_HIT[roboId-1], data);
			assignValueIfExist("enemies.overseer_0"+roboId.ToString()+".attack_interval", ref GamePlay.Enemy.ROBOT05_ATTACK_INTERVAL[roboId-1], data);
			assignValueIfExist("enemies.overseer_0"+roboId.ToString()+".runspeed", ref GamePlay.Enemy.ROBOT05RUNSPEED[roboId-1], data);
			assignValueIfExist("enemies.overseer_0"+roboId.ToString()+".runspeed_attacking", ref GamePlay.Enemy.ROBOT_05_SPEED_UP_FACTOR[roboId-1], data);
			assignValueIfExist("enemies.overseer_0"+roboId.ToString()+".attack_speed", ref GamePlay.Enemy.ROBOT05_ATTACK_SPEED[roboId-1],data);
			assignValueIfExist("enemies.overseer_0"+roboId.ToString()+".attack", ref GamePlay.Enemy.ROBOT05FIREPOWER[roboId-1], data);
			assignValueIfExist("enemies.overseer_0"+roboId.ToString()+".shield_max_recharged", ref GamePlay.Enemy.ROBOT_05_SHIELD_MAX_ENERGY[roboId-1], data);
		}
		
		// Spring trap ids run from 1 to 19 without zero padding, so the keys go from spring_trap_1
		// to spring_trap_19 and fill slots 0 to 18. Each of these arrays needs at least 19
		// entries.
		for(int id = 1; id <= 19; ++id ){
			//spring trap
			assignValueIfExist("enemies.spring_trap_"+id.ToString()+".energy.loot", ref GamePlay.Enemy.ROBOT01_SPRING_ENERGY_DROP[id-1],data,0f);
			assignValueIfExist("enemies.spring_trap_"+id.ToString()+".shield", ref GamePlay.Enemy.ROBOT_01_SPRING_SHIELD_ENERGY[id-1], data);
			assignValueIfExist("enemies.spring_trap_"+id.ToString()+".attack.range", ref GamePlay.Enemy.ROBOT01_SPRING_START_SHOOTING_DISTANCE[id-1], data);
			assignValueIfExist("enemies.spring_trap_"+id.ToString()+".health", ref GamePlay.Enemy.ROBOT01_SPRING_MAX_HEALTH[id-1], data);
			assignValueIfExist("enemies.spring_trap_"+id.ToString()+".score", ref GamePlay.Score.SCORE_ON_ROBOT01_SPRING_KILLED_ADDVALUE[id-1], data);
			assignValueIfExist("enemies.spring_trap_"+id.ToString()+".reactiontime", ref GamePlay.Enemy.REACTION_DELAY_ROBOT01_SPRING[id-1], data);
			assignValueIfExist("enemies.spring_trap_"+id.ToString()+".sight.length", ref GamePlay.Enemy.RobotLoS.ROBOT01_SPRING_VIEW_TILE_DISTANCE[id-1], data);
			assignValueIfExist("enemies.spring_trap_"+id.ToString()+".attack_strength", ref GamePlay.Enemy.ROBOT_01_SPRING_ATTACK_POWER_FOR_GET_HIT[id-1], data);
			assignValueIfExist("enemies.spring_trap_"+id.ToString()+".attack_interval", ref GamePlay.Enemy.ROBOT01_SPRING_ATTACK_INTERVAL[id-1], data);
			assignValueIfExist("enemies.spring_trap_"+id.ToString()+".projectile_speed", ref GamePlay.Enemy.ROBOT01_SPRING_PROJECTILE_POWER[id-1], data);
			assignValueIfExist("enemies.spring_trap_"+id.ToString()+".ammo_power", ref GamePlay.Enemy.ROBOT01_SPRING_FIREPOWER[id-1], data);
			assignValueIfExist("enemies.spring_trap_"+id.ToString()+".turnspeed", ref GamePlay.Enemy.ROBOT01_SPRING_TURN_SPEED[id-1], data);
			assignValueIfExist("enemies.spring_trap_"+id.ToString()+".shield_max_recharged", ref GamePlay.Enemy.ROBOT_01_SPRING_SHIELD_MAX_ENERGY[id-1], data);
		}
		
		//ambusher
		assignValueIfExist("enemies.ambusher_01.energy.loot", ref GamePlay.Enemy.ROBOT07_ENERGY_DROP[0],data,0f);
		// Ambusher keys carry an _01 suffix but write slot 0, unlike the loops above where _02
		// maps to slot 1. The ambush timing keys such as show_up_time and hide_time are read only
		// in this block.
		assignValueIfExist("enemies.ambusher_01.shield", ref GamePlay.Enemy.ROBOT_07_SHIELD_ENERGY[0], data);
		assignValueIfExist("enemies.ambusher_01.show_up_time", ref GamePlay.Enemy.ROBOT_07_SHOW_UP_TIME[0], data);
		assignValueIfExist("enemies.ambusher_01.attack.range", ref GamePlay.Enemy.ROBOT07_START_SHOOTING_DISTANCE[0], data);
		assignValueIfExist("enemies.ambusher_01.shooting_time", ref GamePlay.Enemy.ROBOT_07_SHOOTING_TIME[0], data);
		assignValueIfExist("enemies.ambusher_01.ambush_distance", ref GamePlay.Enemy.ROBOT_07_AMBUSH_DISTANCE[0], data);
		assignValueIfExist("enemies.ambusher_01.escaping_distance", ref GamePlay.Enemy.ROBOT_07_ESCAPING_DISTANCE[0], data);
		assignValueIfExist("enemies.ambusher_01.hide_time", ref GamePlay.Enemy.ROBOT_07_HIDE_TIME[0], data);
		assignValueIfExist("enemies.ambusher_01.shield", ref GamePlay.Enemy.ROBOT_07_SHIELD_ENERGY[0], data);
		assignValueIfExist("enemies.ambusher_01.shield_regen_speed", ref GamePlay.Enemy.ROBOT_07_SHIELD_REGENERATION_SPEED[0], data);
		assignValueIfExist("enemies.ambusher_01.projectile_power", ref GamePlay.Enemy.ROBOT07_PROJECTILE_POWER[0], data);
		assignValueIfExist("enemies.ambusher_01.support.range", ref GamePlay.Enemy.ROBOT_07_SUPPORT_RADIUS[0], data);
		assignValueIfExist("enemies.ambusher_01.attack", ref GamePlay.Enemy.ROBOT07FIREPOWER[0], data);
		assignValueIfExist("enemies.ambusher_01.health", ref GamePlay.Enemy.ROBOT07_MAX_HEALTH[0], data);
		assignValueIfExist("enemies.ambusher_01.energy.score", ref GamePlay.Score.SCORE_ON_ROBOT07_KILLED_ADDVALUE[0], data);
		assignValueIfExist("enemies.ambusher_01.reactiontime", ref GamePlay.Enemy.REACTION_DELAY_ROBOT07[0], data);
		assignValueIfExist("enemies.ambusher_01.sight.length", ref GamePlay.Enemy.RobotLoS.ROBOT07_VIEW_TILE_DISTANCE[0], data);
		assignValueIfExist("enemies.ambusher_01.sight.width", ref GamePlay.Enemy.RobotLoS.ROBOT07_WIDTH_TILE_DISTANCE[0], data);
		assignValueIfExist("enemies.ambusher_01.runspeed", ref GamePlay.Enemy.ROBOT07RUNSPEED[0], data);
		assignValueIfExist("enemies.ambusher_01.runspeed_attacking", ref GamePlay.Enemy.ROBOT_07_SPEED_UP_FACTOR[0], data);
		assignValueIfExist("enemies.ambusher_01.attack_strength", ref GamePlay.Enemy.ROBOT_07_ATTACK_POWER_FOR_GET_HIT[0], data);
		assignValueIfExist("enemies.ambusher_01.attack_interval", ref GamePlay.Enemy.ROBOT07_ATTACK_INTERVAL[0], data);
		assignValueIfExist("enemies.ambusher_01.attack_speed", ref GamePlay.Enemy.ROBOT07_ATTACK_SPEED[0],data);
		assignValueIfExist("enemies.ambusher_01.shield_max_recharged", ref GamePlay.Enemy.ROBOT_07_SHIELD_MAX_ENERGY[0], data);
		
		// Unsuffixed taskmaster keys write slot 0, and the taskmaster_01 keys further down write
		// slot 1. For this type _01 means the second slot, while for ambusher_01 and driller_01 it
		// means the first.
		assignValueIfExist("enemies.taskmaster.energy.loot", ref GamePlay.Enemy.ROBOT08_ENERGY_DROP[0],data,0f);
		assignValueIfExist("enemies.taskmaster.attack", ref GamePlay.Enemy.ROBOT08FIREPOWER[0],data);
		assignValueIfExist("enemies.taskmaster.health", ref GamePlay.Enemy.ROBOT08_MAX_HEALTH[0], data);
		assignValueIfExist("enemies.taskmaster.energy.score", ref GamePlay.Score.SCORE_ON_ROBOT08_KILLED_ADDVALUE[0], data);
		assignValueIfExist("enemies.taskmaster.reactiontime", ref GamePlay.Enemy.REACTION_DELAY_ROBOT08[0], data);
		assignValueIfExist("enemies.taskmaster.sight.length", ref GamePlay.Enemy.RobotLoS.ROBOT08_VIEW_TILE_DISTANCE[0], data);
		assignValueIfExist("enemies.taskmaster.sight.width", ref GamePlay.Enemy.RobotLoS.ROBOT08_WIDTH_TILE_DISTANCE[0], data);
		assignValueIfExist("enemies.taskmaster.runspeed", ref GamePlay.Enemy.ROBOT08RUNSPEED[0], data);
		assignValueIfExist("enemies.taskmaster.runspeed_attacking", ref GamePlay.Enemy.ROBOT_08_SPEED_UP_FACTOR[0], data);
		assignValueIfExist("enemies.taskmaster.attack.range", ref GamePlay.Enemy.ROBOT08_START_SHOOTING_DISTANCE[0],data);
		assignValueIfExist("enemies.taskmaster.projectile_power", ref GamePlay.Enemy.ROBOT08_PROJECTILE_POWER[0],data);
		// One support.range key sets both the local and the global support radius of the same
		// slot, so this map cannot give them different values.
		assignValueIfExist("enemies.taskmaster.support.range", ref GamePlay.Enemy.ROBOT_08_SUPPORT_RADIUS[0], data);
		assignValueIfExist("enemies.taskmaster.support.range", ref GamePlay.Enemy.ROBOT_08_SUPPORT_RADIUS_GLOBAL[0], data);
		assignValueIfExist("enemies.taskmaster.attack_strength", ref GamePlay.Enemy.ROBOT_08_ATTACK_POWER_FOR_GET_HIT[0], data);
		assignValueIfExist("enemies.taskmaster.attack_interval", ref GamePlay.Enemy.ROBOT08_ATTACK_INTERVAL[0], data);
		assignValueIfExist("enemies.taskmaster.attack_speed", ref GamePlay.Enemy.ROBOT08_ATTACK_SPEED[0], data);
		
		assignValueIfExist("enemies.taskmaster.shield", ref GamePlay.Enemy.ROBOT_08_SHIELD_ENERGY[0], data);
		assignValueIfExist("enemies.taskmaster.shield_max_recharged", ref GamePlay.Enemy.ROBOT_08_SHIELD_MAX_ENERGY[0], data);
		assignValueIfExist("enemies.taskmaster.shield_restore_power", ref GamePlay.Enemy.ROBOT_08_RESTORE_OTHERS_SHIELD_SPEED[0] , data);
		
		// The second taskmaster slot mirrors the first key for key, including the shared
		// support.range for both radii.
		assignValueIfExist("enemies.taskmaster_01.energy.loot", ref GamePlay.Enemy.ROBOT08_ENERGY_DROP[1],data,0f);
		assignValueIfExist("enemies.taskmaster_01.attack", ref GamePlay.Enemy.ROBOT08FIREPOWER[1],data);
		assignValueIfExist("enemies.taskmaster_01.health", ref GamePlay.Enemy.ROBOT08_MAX_HEALTH[1], data);
		assignValueIfExist("enemies.taskmaster_01.energy.score", ref GamePlay.Score.SCORE_ON_ROBOT08_KILLED_ADDVALUE[1], data);
		assignValueIfExist("enemies.taskmaster_01.reactiontime", ref GamePlay.Enemy.REACTION_DELAY_ROBOT08[1], data);
		assignValueIfExist("enemies.taskmaster_01.sight.length", ref GamePlay.Enemy.RobotLoS.ROBOT08_VIEW_TILE_DISTANCE[1], data);
		assignValueIfExist("enemies.taskmaster_01.sight.width", ref GamePlay.Enemy.RobotLoS.ROBOT08_WIDTH_TILE_DISTANCE[1], data);
		assignValueIfExist("enemies.taskmaster_01.runspeed", ref GamePlay.Enemy.ROBOT08RUNSPEED[1], data);
		assignValueIfExist("enemies.taskmaster_01.runspeed_attacking", ref GamePlay.Enemy.ROBOT_08_SPEED_UP_FACTOR[1], data);
		assignValueIfExist("enemies.taskmaster_01.attack.range", ref GamePlay.Enemy.ROBOT08_START_SHOOTING_DISTANCE[1],data);
		assignValueIfExist("enemies.taskmaster_01.projectile_power", ref GamePlay.Enemy.ROBOT08_PROJECTILE_POWER[1],data);
		assignValueIfExist("enemies.taskmaster_01.support.range", ref GamePlay.Enemy.ROBOT_08_SUPPORT_RADIUS[1], data);
		assignValueIfExist("enemies.taskmaster_01.support.range", ref GamePlay.Enemy.ROBOT_08_SUPPORT_RADIUS_GLOBAL[1], data);
		assignValueIfExist("enemies.taskmaster_01.attack_strength", ref GamePlay.Enemy.ROBOT_08_ATTACK_POWER_FOR_GET_HIT[1], data);
		assignValueIfExist("enemies.taskmaster_01.attack_interval", ref GamePlay.Enemy.ROBOT08_ATTACK_INTERVAL[1], data);
		assignValueIfExist("enemies.taskmaster_01.attack_speed", ref GamePlay.Enemy.ROBOT08_ATTACK_SPEED[1], data);
		
		assignValueIfExist("enemies.taskmaster_01.shield", ref GamePlay.Enemy.ROBOT_08_SHIELD_ENERGY[1], data);
		assignValueIfExist("enemies.taskmaster_01.shield_max_recharged", ref GamePlay.Enemy.ROBOT_08_SHIELD_MAX_ENERGY[1], data);
		assignValueIfExist("enemies.taskmaster_01.shield_restore_power", ref GamePlay.Enemy.ROBOT_08_RESTORE_OTHERS_SHIELD_SPEED[1] , data);
		
		// smasher_1 writes slot 0. Its attack_radius and stones_number keys fill the stone spread
		// radius and stone count.
		assignValueIfExist("enemies.smasher_1.energy.loot", ref GamePlay.Enemy.ROBOT09_ENERGY_DROP[0],data,0f);
		assignValueIfExist("enemies.smasher_1.health", ref GamePlay.Enemy.ROBOT09_MAX_HEALTH[0], data);
		assignValueIfExist("enemies.smasher_1.energy.score", ref GamePlay.Score.SCORE_ON_ROBOT09_KILLED_ADDVALUE[0], data);
		assignValueIfExist("enemies.smasher_1.reactiontime", ref GamePlay.Enemy.REACTION_DELAY_ROBOT09[0], data);
		assignValueIfExist("enemies.smasher_1.sight.length", ref GamePlay.Enemy.RobotLoS.ROBOT09_VIEW_TILE_DISTANCE[0], data);
		assignValueIfExist("enemies.smasher_1.sight.width", ref GamePlay.Enemy.RobotLoS.ROBOT09_WIDTH_TILE_DISTANCE[0], data);
		assignValueIfExist("enemies.smasher_1.runspeed", ref GamePlay.Enemy.ROBOT09RUNSPEED[0], data);
		assignValueIfExist("enemies.smasher_1.runspeed_attacking", ref GamePlay.Enemy.ROBOT_09_SPEED_UP_FACTOR[0], data);
		assignValueIfExist("enemies.smasher_1.attack.range", ref GamePlay.Enemy.ROBOT09_START_SHOOTING_DISTANCE[0],data);
		assignValueIfExist("enemies.smasher_1.attack", ref GamePlay.Enemy.ROBOT09FIREPOWER[0],data);
		assignValueIfExist("enemies.smasher_1.support.range", ref GamePlay.Enemy.ROBOT_09_SUPPORT_RADIUS[0], data);
		assignValueIfExist("enemies.smasher_1.attack_strength", ref GamePlay.Enemy.ROBOT_09_ATTACK_POWER_FOR_GET_HIT[0], data);
		assignValueIfExist("enemies.smasher_1.attack_interval", ref GamePlay.Enemy.ROBOT09_ATTACK_INTERVAL[0], data);
		assignValueIfExist("enemies.smasher_1.attack_speed", ref GamePlay.Enemy.ROBOT09_ATTACK_SPEED[0], data);
		assignValueIfExist("enemies.smasher_1.shield", ref GamePlay.Enemy.ROBOT_09_SHIELD_ENERGY[0], data);
		assignValueIfExist("enemies.smasher_1.attack_radius", ref GamePlay.Enemy.ROBOT_09_STONE_SPREAD_RADIUS[0], data);
		assignValueIfExist("enemies.smasher_1.stones_number", ref GamePlay.Enemy.ROBOT_09_STONE_NUMBER[0], data);
		
		assignValueIfExist("enemies.smasher_1.shield_max_recharged", ref GamePlay.Enemy.ROBOT_09_SHIELD_MAX_ENERGY[0], data);
		
		// driller_01 writes slot 0. Its projectile_speed key fills ROBOT10_PROJECTILE_POWER, and
		// projectile_power fills ROBOT10FIREPOWER.
		assignValueIfExist("enemies.driller_01.energy.loot", ref GamePlay.Enemy.ROBOT10_ENERGY_DROP[0],data,0f);
		assignValueIfExist("enemies.driller_01.health", ref GamePlay.Enemy.ROBOT10_MAX_HEALTH[0], data);
		assignValueIfExist("enemies.driller_01.energy.score", ref GamePlay.Score.SCORE_ON_ROBOT10_KILLED_ADDVALUE[0], data);
		assignValueIfExist("enemies.driller_01.reactiontime", ref GamePlay.Enemy.REACTION_DELAY_ROBOT10[0], data);
		assignValueIfExist("enemies.driller_01.sight.length", ref GamePlay.Enemy.RobotLoS.ROBOT10_VIEW_TILE_DISTANCE[0], data);
		assignValueIfExist("enemies.driller_01.sight.width", ref GamePlay.Enemy.RobotLoS.ROBOT10_WIDTH_TILE_DISTANCE[0], data);
		assignValueIfExist("enemies.driller_01.runspeed", ref GamePlay.Enemy.ROBOT10RUNSPEED[0], data);
		assignValueIfExist("enemies.driller_01.runspeed_attacking", ref GamePlay.Enemy.ROBOT_10_SPEED_UP_FACTOR[0], data);
		assignValueIfExist("enemies.driller_01.projectile_speed", ref GamePlay.Enemy.ROBOT10_PROJECTILE_POWER[0], data);
		assignValueIfExist("enemies.driller_01.attack.range", ref GamePlay.Enemy.ROBOT10_START_SHOOTING_DISTANCE[0],data);
		assignValueIfExist("enemies.driller_01.projectile_power", ref GamePlay.Enemy.ROBOT10FIREPOWER[0],data);
		assignValueIfExist("enemies.driller_01.support.range", ref GamePlay.Enemy.ROBOT_10_SUPPORT_RADIUS[0], data);
		
		assignValueIfExist("enemies.driller_01.attack_strength", ref GamePlay.Enemy.ROBOT_10_ATTACK_POWER_FOR_GET_HIT[0], data);
		assignValueIfExist("enemies.driller_01.attack_interval", ref GamePlay.Enemy.ROBOT10_ATTACK_INTERVAL[0], data);
		assignValueIfExist("enemies.driller_01.attack_speed", ref GamePlay.Enemy.ROBOT10_ATTACK_SPEED[0], data);
		
		// The driller's melee interval, speed and power are read separately from its ranged attack
		// values above.
		assignValueIfExist("enemies.driller_01.meele.attack_interval", ref GamePlay.Enemy.ROBOT10_MELEE_ATTACK_INTERVAL[0], data);
		assignValueIfExist("enemies.driller_01.meele.attack_speed", ref GamePlay.Enemy.ROBOT10_MELEE_ATTACK_SPEED[0], data);
		assignValueIfExist("enemies.driller_01.meele.attack", ref GamePlay.Enemy.ROBOT10_MELEE_FIREPOWER[0], data);
		
		assignValueIfExist("enemies.driller_01.shield", ref GamePlay.Enemy.ROBOT_10_SHIELD_ENERGY[0], data);
		assignValueIfExist("enemies.driller_01.shield_max_recharged", ref GamePlay.Enemy.ROBOT_10_SHIELD_MAX_ENERGY[0], data);
		// The driller's trap_strength key sets the player's web-mode maximum time. The statement
		// after the marker comment raises it to 1 when it is 0 or below, whether or not the key
		// was present, so -2 becomes 1 and 0.5 is kept.
		assignValueIfExist("enemies.driller_01.trap_strength", ref GamePlay.Player.WEB_MODE_MAX_TIME, data);
		// ОГРАНИЧЕНИЕ
		if(GamePlay.Player.WEB_MODE_MAX_TIME <=0) GamePlay.Player.WEB_MODE_MAX_TIME = 1;
		// The web hit-time and minus-time keys are stored without any clamp.
		assignValueIfExist("enemies.driller_01.web.hit_time_add", ref GamePlay.Player.WEB_MODE_HIT_TIME, data);
		assignValueIfExist("enemies.driller_01.web.minus_time", ref GamePlay.Player.WEB_MODE_MINUT_TIME, data);

		// Spawner keys write slot 0 of their arrays. The spawned crab's values come from keys
		// nested under spawner_01.crab.
		assignValueIfExist("enemies.spawner_01.health", ref GamePlay.Enemy.ROBOT11_MAX_HEALTH[0], data);
		assignValueIfExist("enemies.spawner_01.energy.score", ref GamePlay.Score.SCORE_ON_ROBOT11_KILLED_ADDVALUE[0], data);
		// ROBOT11_ENERGY_DROP and ROBOT12_ENERGY_DROP are passed without an index, so each is a
		// single sFloat field rather than a per-variant array.
		assignValueIfExist("enemies.spawner_01.energy.loot", ref GamePlay.Enemy.ROBOT11_ENERGY_DROP,data,0f);
		assignValueIfExist("enemies.spawner_01.shield_max_recharged", ref GamePlay.Enemy.ROBOT_11_SHIELD_MAX_ENERGY[0], data);
		assignValueIfExist("enemies.spawner_01.reactiontime", ref GamePlay.Enemy.REACTION_DELAY_ROBOT11[0], data);
		assignValueIfExist("enemies.spawner_01.sight.length", ref GamePlay.Enemy.RobotLoS.ROBOT11_VIEW_TILE_DISTANCE[0], data);
		assignValueIfExist("enemies.spawner_01.sight.width", ref GamePlay.Enemy.RobotLoS.ROBOT11_WIDTH_TILE_DISTANCE[0], data);
		assignValueIfExist("enemies.spawner_01.runspeed", ref GamePlay.Enemy.ROBOT11RUNSPEED[0], data);
		assignValueIfExist("enemies.spawner_01.runspeed_attacking", ref GamePlay.Enemy.ROBOT_11_SPEED_UP_FACTOR[0], data);
		assignValueIfExist("enemies.spawner_01.shield", ref GamePlay.Enemy.ROBOT_11_SHIELD_ENERGY[0], data);
		
		assignValueIfExist("enemies.spawner_01.crab.health", ref GamePlay.Enemy.ROBOT12_MAX_HEALTH[0], data);
		assignValueIfExist("enemies.spawner_01.crab.score", ref GamePlay.Score.SCORE_ON_ROBOT12_KILLED_ADDVALUE[0], data);
		assignValueIfExist("enemies.spawner_01.crab.loot", ref GamePlay.Enemy.ROBOT12_ENERGY_DROP,data,0f);
		assignValueIfExist("enemies.spawner_01.crab.shield", ref GamePlay.Enemy.ROBOT_12_SHIELD_ENERGY[0], data);
		assignValueIfExist("enemies.spawner_01.crab.runspeed", ref GamePlay.Enemy.ROBOT12RUNSPEED[0], data);
		assignValueIfExist("enemies.spawner_01.crab.power", ref GamePlay.Enemy.ROBOT12FIREPOWER[0], data);
		
		assignValueIfExist("enemies.spawner_01.crab.shield_max_recharged", ref GamePlay.Enemy.ROBOT_12_SHIELD_MAX_ENERGY[0], data);
		
		// The swarm count starts at 3, so a missing or unparseable key yields 3. Anything outside
		// 0 to 3 is reset to 3: 5 gives 3, -1 gives 3, 2 stays 2. Only slot 0 of
		// ROBOT_11_SWARM_BOTS_NUMBER is written, and it is written on every call.
		dataI = 3;
		assignValueIfExist("enemies.spawner_01.spawn.max_amount", ref dataI, data);
		if(dataI > 3 || dataI < 0 ) dataI = 3;
		GamePlay.Enemy.ROBOT_11_SWARM_BOTS_NUMBER[0] = dataI;
		
		// Drain cooldown and slow power are single fields. The drain values read earlier, such as
		// range and tick, do not depend on them here.
		assignValueIfExist("player.drain.cooldown",ref DevicesLevelValues.DRAIN_COOLDOWN,data);
		assignValueIfExist("player.drain.slow_power",ref DevicesLevelValues.DRAIN_SLOW_POWER,data);
	
		// The two secondary fire timings land on GamePlay.Player, not on DevicesLevelValues like
		// the other weapon values.
		assignValueIfExist("weapon.fire_2nd.delay",ref GamePlay.Player.DELAY_BETWEEN_SHOOTS,data);
		assignValueIfExist("weapon.fire_2nd.maxtime",ref GamePlay.Player.MAX_TIME_FOR_SINGLE_SHOOT,data);
		
		assignValueIfExist("player.autocollect.time",ref GamePlay.Player.AUTO_LOOT_TIME,data);
		
		/** Supershild settings*/
		assignValueIfExist("overcharge.beacon_radius",ref ShieldNodeLogic.MAX_DISTANCE_BETWEEN_NODES,data);
		
		/**
		 * Настройки наград NPC
		 */		
		dataF = 0;
		// This NPC default is passed on only when it rounds to 0 or more: -0.4 rounds to 0 and is
		// passed on unchanged, while -1 is rejected. It runs before the per-NPC loop, so any slot
		// that loop writes ends with the per-NPC value.
		if(data.ContainsKey("humans.default.energy.score") && float.TryParse(data["humans.default.energy.score"], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dataF) && (int)Mathf.Round(dataF)>=0){
			GamePlay.Score.fillAllHealedAddValueNPC(dataF);
		}
		dataF = 0;
		// The loot default follows the same non-negative rounding rule and is also applied before
		// the per-NPC keys.
		if(data.ContainsKey("humans.default.energy.loot") && float.TryParse(data["humans.default.energy.loot"], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dataF) && (int)Mathf.Round(dataF)>=0){
			GamePlay.Score.fillAllEnergyHealedAddValueNPC(dataF);
		}
		
		// i from 1 to 25 builds the keys npc1 to npc25 without padding and fills slots 0 to 24 of
		// three arrays, which need at least 25 entries each.
		for(int i=1; i < 26; i ++){
			assignValueIfExist("humans.npc"+i.ToString()+".energy.score", ref GamePlay.Score.SCORE_ON_NPC_HEALED_ADDVALUE[i-1],data);
			assignValueIfExist("humans.npc"+i.ToString()+".energy.loot", ref GamePlay.Score.ENERGY_ON_NPC_HEALED_PERCENTAGE[i-1],data);
			assignValueIfExist("humans.npc"+i.ToString()+".health", ref GamePlay.NPC.NPC_HEALTH[i-1],data);
		}
		dataF = 0;
		// The support-range default is accepted when it rounds to anything but 0, so a negative
		// value such as -3 passes. It is applied after every per-enemy support.range key above,
		// the reverse of the turn-speed default's order.
		if(data.ContainsKey("enemies.default.support.range") && float.TryParse(data["enemies.default.support.range"], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dataF) &&  (int)Mathf.Round(dataF)!=0){
			GamePlay.Enemy.fillAllSupportRadius(dataF);
		}
		
		// score settings
		assignValueIfExist("score.combo.timer", ref GamePlay.Score.SECONDS_TO_RESET_COMBO_BONUS_ENEMIES, data);
		// score.combo.timer is read three times: for enemy combos, for NPC combos and, with the
		// drain combo keys, for DRAIN_COMBO_TIMER. All three take the same value from one map
		// entry.
		assignValueIfExist("score.combo.timer", ref GamePlay.Score.SECONDS_TO_RESET_COMBO_BONUS_NPCS, data);
		
		// The combo multiplier, the any-weapon activation flag and the hybrid-kill percentage are
		// independent keys.
		assignValueIfExist("score.combo.multiplier", ref GamePlay.Score.COMBO_MULTIPLIER, data);
		assignValueIfExist("score.combo.activate_mult_by_any_kill", ref GamePlay.Score.COMBO_MULTIPLIER_ACTIVATED_BY_KILL_WITH_ANY_WEAPON, data);
		assignValueIfExist("score.combo.hybridkill", ref GamePlay.Score.PERCENT_OF_KILL_SCORE_TO_ADD_TO_COMBO_SCORE_FOR_COMBO_BEGINING, data);

		assignValueIfExist("score.energy.rate", ref GamePlay.Score.ENERGY_RATE, data);
		
		// The drain combo keys set its initial, maximum and increment values, its grace delay,
		// growth and decay. Nothing here checks that the initial value stays below the maximum.
		assignValueIfExist("score.combo.initial", ref GamePlay.Score.DRAIN_COMBO_MULTIPLIER_INIT_VALUE, data);
		assignValueIfExist("score.combo.max", ref GamePlay.Score.DRAIN_COMBO_MULTIPLIER_MAX_VALUE, data);
		assignValueIfExist("score.combo.increment", ref GamePlay.Score.DRAIN_COMBO_MULTIPLIER_VALUE_INCREMENT, data);
		assignValueIfExist("score.combo.timer", ref GamePlay.Score.DRAIN_COMBO_TIMER, data);
		assignValueIfExist("score.combo.timer_graceperiod", ref GamePlay.Score.DRAIN_COMBO_TIMER_DELAY, data);
		assignValueIfExist("score.combo.growth", ref GamePlay.Score.DRAIN_COMBO_GROWTH, data);
		assignValueIfExist("score.combo.decay", ref GamePlay.Score.DRAIN_COMBO_DECAY, data);
		
		// The bar fade, separator and scale values below are stored in GamePlay.Score as plain
		// fields, even though they set UI bar appearance.
		assignValueIfExist("score.bar_damage.fade", ref GamePlay.Score.UI_DAMAGE_BAR_FADE, data);
		
		assignValueIfExist("score.bar_shield_small.separator", ref GamePlay.Score.UI_SHIELD_BAR_SMALL_SEPARATOR, data);
		assignValueIfExist("score.bar_health_small.separator", ref GamePlay.Score.UI_HEALTH_BAR_SMALL_SEPARATOR, data);
		
		assignValueIfExist("score.bar_shield_big.separator", ref GamePlay.Score.UI_SHIELD_BAR_BIG_SEPARATOR, data);
		assignValueIfExist("score.bar_health_big.separator", ref GamePlay.Score.UI_HEALTH_BAR_BIG_SEPARATOR, data);
		
		assignValueIfExist("score.bar_size.scale", ref GamePlay.Score.UI_HEALTH_AND_SHIELD_BAR_SCALE, data);
		
		
		// combat text settings
		assignValueIfExist("score.combat_text.delay", ref GamePlay.Notifications.SHOW_DELAY, data);
		// Combat text delay, duration and crystal threshold are separate fields on
		// GamePlay.Notifications.
		assignValueIfExist("score.combat_text.duration", ref GamePlay.Notifications.SHOW_DURATION, data);
		assignValueIfExist("score.combat_text.crystal_threshold", ref GamePlay.Notifications.CRYSTALS_SHOW_DELAY, data);
		
		// Object defaults fill single global fields. Health-required values are split between
		// objects on fire and explosives.
		assignValueIfExist("objects.default.energy.loot", ref GamePlay.Score.ENERGY_ON_COLLECTABLE_GLOBAL, data);
		assignValueIfExist("objects.default.health-required", ref GamePlay.GameElements.ONFIRE_OBJECTS_HEALTH, data);
		assignValueIfExist("objects.explosives.health-required", ref GamePlay.GameElements.EXPLOSIVES_OBJECTS_HEALTH, data);
		
		assignValueIfExist("objects.default.explosion-power", ref GamePlay.GameElements.EXPLOSIVES_EXPLOSION_POWER, data);
		
		// Crystal settings
		assignValueIfExist("weapon.crystal.cooldown", ref DevicesLevelValues.CRYSTAL_COOLDOWN, data);
		// Crystal cooldown, power, shield power and projectile speed are single fields, not
		// indexed by a device level.
		assignValueIfExist("weapon.crystal.power", ref DevicesLevelValues.CRYSTAL_DESTORY_POWER, data);
		assignValueIfExist("weapon.crystal.shield_power", ref DevicesLevelValues.CRYSTAL_DESTORY_SHIELD_POWER, data);
		assignValueIfExist("weapon.crystal.speed.power", ref DevicesLevelValues.CRYSTAL_PROJECTILE_SPEED_POWER, data);
		
		// Earth Settings
		assignValueIfExist("weapon.earth.power", ref DevicesLevelValues.EARTH_DESTROY_POWER_CENTER[ DevicesLevelValues.EARTH_DEVICE_LEVEL ], data);
		// Crack speed lives on EarthWeaponSkill rather than DevicesLevelValues, and it is one
		// value for all earth levels.
		assignValueIfExist("weapon.earth.speed", ref EarthWeaponSkill.EARTH_CRACK_SPEED, data);
		
		// Like earth.power, these keys write only the slot for the current EARTH_DEVICE_LEVEL, so
		// that level must be set before this method runs. The other levels keep their values.
		assignValueIfExist("weapon.earth.area_power", ref DevicesLevelValues.EARTH_DESTROY_POWER[ DevicesLevelValues.EARTH_DEVICE_LEVEL ], data);
		assignValueIfExist("weapon.earth.shield_power", ref DevicesLevelValues.EARTH_DESTORY_SHIELD_POWER_CENTER[ DevicesLevelValues.EARTH_DEVICE_LEVEL ], data);
		assignValueIfExist("weapon.earth.shield_area_power", ref DevicesLevelValues.EARTH_DESTORY_SHIELD_POWER[ DevicesLevelValues.EARTH_DEVICE_LEVEL ], data);
		
		assignValueIfExist("weapon.earth.cooldown", ref DevicesLevelValues.EARTH_COOLDOWN[ DevicesLevelValues.EARTH_DEVICE_LEVEL ], data);
		assignValueIfExist("weapon.earth.stun_time", ref DevicesLevelValues.EARTH_STUN_TIME[ DevicesLevelValues.EARTH_DEVICE_LEVEL ], data);
		
		// Snare time and power and the impact area are plain fields, unlike the level-indexed
		// earth values above.
		assignValueIfExist("weapon.earth_snare.time", ref DevicesLevelValues.EARTH_SNARE_TIME, data);
		assignValueIfExist("weapon.earth_snare.power", ref DevicesLevelValues.EARTH_SNARE_POWER, data);
		assignValueIfExist("weapon.earth_area.range", ref DevicesLevelValues.EARTH_IMPACT_AREA, data);
		
		// Fire Settings
		assignValueIfExist("weapon.fire.cooldown", ref DevicesLevelValues.FIRE_COOLDOWN[ DevicesLevelValues.FIRE_DEVICE_LEVEL ], data);
		// Fire cooldown, power, shield power and projectile speed all write only the slot for
		// FIRE_DEVICE_LEVEL.
		assignValueIfExist("weapon.fire.power", ref DevicesLevelValues.FIRE_DESTORY_POWER[ DevicesLevelValues.FIRE_DEVICE_LEVEL ], data);
		assignValueIfExist("weapon.fire.shield_power", ref DevicesLevelValues.FIRE_DESTORY_SHIELD_POWER[DevicesLevelValues.FIRE_DEVICE_LEVEL], data);
		assignValueIfExist("weapon.fire.speed.power", ref DevicesLevelValues.FIRE_PROJECTILE_SPEED_POWER[ DevicesLevelValues.FIRE_DEVICE_LEVEL ],data);
		
		// Water Settings
		assignValueIfExist("weapon.water.shield_power", ref DevicesLevelValues.WATER_DESTORY_SHIELD_POWER[ DevicesLevelValues.WATER_DEVICE_LEVEL ], data);
		// Water shield power, stun time, cooldown and destroy power use the slot for
		// WATER_DEVICE_LEVEL. The two healing radii below are plain fields.
		assignValueIfExist("weapon.water_stun.time", ref DevicesLevelValues.WATER_STUN_TIME[DevicesLevelValues.WATER_DEVICE_LEVEL], data);
		assignValueIfExist("weapon.water.cooldown", ref DevicesLevelValues.WATER_COOLDOWN[DevicesLevelValues.WATER_DEVICE_LEVEL], data);
		assignValueIfExist("weapon.water_destroy.power",ref DevicesLevelValues.WATER_DESTROY_POWER[DevicesLevelValues.WATER_DEVICE_LEVEL],data );
		assignValueIfExist("weapon.water.min_radius", ref DevicesLevelValues.HEALING_CIRCLE_START_RADIUS, data);
		assignValueIfExist("weapon.water.max_radius", ref DevicesLevelValues.HEALING_CIRCLE_END_RADIUS, data);
		
		// Wind Settings
		assignValueIfExist("weapon.wind.cooldown", ref DevicesLevelValues.WIND_COOLDOWN, data);
		// Of the wind keys, only the stomp shield power is indexed by WIND_DEVICE_LEVEL. Cooldown
		// and stomp power are single fields.
		assignValueIfExist("weapon.wind_stomp.power", ref DevicesLevelValues.WIND_STOMP_DESTROY_POWER, data);
		assignValueIfExist("weapon.wind_stomp_shield.power", ref DevicesLevelValues.WIND_STOMP_DESTROY_SHIELD_POWER[DevicesLevelValues.WIND_DEVICE_LEVEL], data);
		// Throw damage and throw shield damage are stored on GamePlay.GameElements, not with the
		// other wind values.
		assignValueIfExist("weapon.wind_throw.damage", ref GamePlay.GameElements.THROW_OBJECT_DAMAGE, data);
		assignValueIfExist("weapon.wind_throw.shield_damage", ref GamePlay.GameElements.THROW_OBJECT_SHIELD_DAMAGE, data);
		assignValueIfExist("weapon.wind_add_shield_vulnerable.damage",ref DevicesLevelValues.WIND_ADD_SHIELD_VULNERABLE_DAMAGE, data);
		
		// The wind_projectile.speed key fills WIND_SPEED, and the plain wind.speed key fills
		// WIND_PROJECTILE_SPEED, so match by key when changing either.
		assignValueIfExist("weapon.wind_projectile.speed",ref WindDefaultImpactProjectileBehaviour.WIND_SPEED, data);
		assignValueIfExist("weapon.wind.speed", ref WindDefaultImpactProjectileBehaviour.WIND_PROJECTILE_SPEED, data);
		
		assignValueIfExist("weapon.wind_object.levitate", ref WindDefaultImpactProjectileBehaviour.LEVITATION_TIME, data);
		
		/**
		 * Параметры для масла.
		 */
		assignValueIfExist("objects.oil_barrel.splat.range", ref GamePlay.Oil.OIL_SPILL_RADIUS, data);
		
		// The oil lifetime, movement slow and attack slow sit next to the spill radius on
		// GamePlay.Oil.
		assignValueIfExist("objects.oil_barrel.life_time", ref GamePlay.Oil.OIL_LIFETIME, data);
		assignValueIfExist("objects.oil_barrel.movement_slow", ref GamePlay.Oil.SLOW, data);
		assignValueIfExist("objects.oil_barrel.attack_slow", ref GamePlay.Oil.ATTACK_SLOW, data);
		
		// random_threshold sets Sounds.DELAY, and random_chance sets Sounds.Random.CHANCE.
		assignValueIfExist("messages.voice.random_threshold", ref GameGlobalVariables.Sounds.DELAY, data);
		assignValueIfExist("messages.voice.random_chance", ref GameGlobalVariables.Sounds.Random.CHANCE , data);
		
		assignValueIfExist("player.sfx.shield_delay", ref GameGlobalVariables.Sounds.SHIELD_ACTIVATION_DELAY , data);
		
		// The energy score is parsed as a float and then rounded with Mathf.RoundToInt, so 2.4
		// gives 2 and 2.6 gives 3. Decimal text is accepted here even though the stored value is
		// whole.
		dataF = 0;
		if(data.ContainsKey("drop.energy.score") && float.TryParse(data["drop.energy.score"], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dataF)){
			DropItemEnergyScore.SCORE_ONE_POINT = Mathf.RoundToInt(dataF);
		}
	}
	
	/// <summary>
	/// Метод для заполнения float значения по ключу из словаря.
	/// </summary>
	private bool assignValueIfExist(string pKeyName, ref float pValue, Dictionary<string , string> pData ){
		// The text is parsed into a local, and the target field is written only on success. This
		// returns true only when the key exists and the text parses. Every caller in this class
		// ignores the result.
		// Parsing uses the invariant culture, so the decimal separator does not depend on the
		// device locale.
		float parsedValue;
		// NumberStyles.Float with AllowThousands accepts a comma group separator and an exponent
		// under the invariant culture, so 1,250.5 gives 1250.5 and 1e3 gives 1000.
		if(pData.ContainsKey(pKeyName) && float.TryParse(pData[pKeyName], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out parsedValue)){
			// pValue is a ref, so this writes straight into the caller's field or array slot.
			pValue = parsedValue;
			return true;
		}
		// On false the target has not been touched, which is what lets the defaults set elsewhere
		// survive a missing key.
		return false;
	}
	
	/// <summary>
	/// Метод для заполнения int значения по ключу из словаря.
	/// </summary>
	private bool assignValueIfExist(string pKeyName, ref int pValue, Dictionary<string , string> pData){
		// Integer parsing uses int.TryParse with its default style and the current culture, so
		// text such as 2.0 or 1,000 fails and leaves the field unchanged.
		int parsedValue;
		if(pData.ContainsKey(pKeyName) && int.TryParse(pData[pKeyName], out parsedValue)){
			pValue = parsedValue;
			return true;
		}
		// A failed or missing key leaves the int target exactly as it was.
		return false;
	}
	
	/// <summary>
	/// Метод для заполнения bool значения по ключу из словаря.
	/// </summary>
	private bool assignValueIfExist(string pKeyName, ref bool pValue, Dictionary<string , string> pData){
		// The flag is read as an integer, not as the words true or false, so text such as true
		// fails to parse and leaves the field unchanged.
		int fromDataValue = 0;
		if(pData.ContainsKey(pKeyName) && int.TryParse(pData[pKeyName],out fromDataValue)){
			// Any integer that parses is written: 1 gives true, while 0, 2 or -1 all give false.
			pValue = ( fromDataValue == 1 )? true : false;
			return true;
		}else return false;
	}
	
	/// <summary>
	/// Метод для заполнения sFloat значения по ключу из словаря. Значение меняется, только если оно есть в словаре и успешно разобрано.
	/// </summary>
	private bool assignValueIfExist(string pKeyName, ref sFloat pValue, Dictionary<string , string> pData, float pDefaultValue = 0 ){
		// _value starts from the current field value converted to float, and the conversion back
		// to sFloat happens only on success.
		float _value = (float) pValue;
		// When TryParse fails, it sets _value to 0, but the guard on returnValue keeps that 0 out
		// of the field. Text 1.5 stores 1.5, and text abc keeps the old value.
		bool returnValue = pData.ContainsKey(pKeyName) && float.TryParse(pData[pKeyName], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out _value);
		if(returnValue) pValue = ( sFloat )( _value );
		return returnValue;
	}
}
