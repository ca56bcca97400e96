/// <summary>
/// The highway race mission; its DistanceLimit is Mission's.
/// </summary>
public class C_High_way_race_mission_special : Mission
{
}
