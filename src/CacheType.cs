/// <summary>
/// Keys for pooled objects; Weapon and SwanShotGun request bulletEffect from xmCacheManager when
/// shots land.
/// </summary>
public enum CacheType : int
{
	None = 0,
	enemy_octopus = 1,
	empty_bullet = 2,
	grenadeLauncher_bullet = 3,
	explosion = 4,
	grenade = 5,
	bulletEffect = 6,
	cloud = 7,
	enemy_bigeye = 8,
	enemy_worm = 9,
	enemy_crab = 10,
	enemy_giant = 11,
	addScore = 12,
	enemy_lizard = 13,
	enemy_snowman = 14,
	enemy_turtle = 15
}
