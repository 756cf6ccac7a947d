/// <summary>
/// Shop sections, including two card sections and a notification section.
/// </summary>
public enum ShopType {
Buildings, //0
Abilities, //1
Cards1, //2
Cards2, //3
notification, //4
}
