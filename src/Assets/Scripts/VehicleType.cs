// The kinds of enemy vehicle (BikeAI, JeepAI, HeliAI).
public enum VehicleType {
	/// <summary>
	/// Enemy bike objects in the race tests carry these names, e.g. Bike_1.
	/// </summary>
	Bike_1, Bike_2, Bike_3, Bike_4, Bike_5, Bike_6, Bike_7, Bike_8,
	Jeep_1, Jeep_2,
	Heli_1, Heli_2
}
