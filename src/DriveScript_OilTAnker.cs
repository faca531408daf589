/// <summary>
/// The oil tanker's drive, the same as the truck's.
/// </summary>
public class DriveScript_OilTAnker : DriveScript {
}
