/*
 * Defines a shop item asset created from the editor menu, holding its type, cost, donation product
 * id, shop icon, prefab and material in serialized fields. The public properties only read those
 * fields; their protected setters discard any value.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewItem", menuName = "ShopItem/StandartItem")]
public class ShopElements : ScriptableObject
{
    [SerializeField][Tooltip("Тип предмета")]
    private ShopItemType itemType;
    [Tooltip("Стоимость")][SerializeField]
    private int cost;
    /// <summary>
    /// Read by the shop's donation handler, which passes it to the purchase manager.
    /// </summary>
    [SerializeField][Tooltip("Id товара (Только донат)")]
    private int id;
    [SerializeField][Tooltip("Иконка в магазине")]
    private Sprite shopIcon;
    [Tooltip("Объект")][SerializeField]
    private GameObject prefab;
    [SerializeField][Tooltip("Материал")]
    private Material skinMaterial;

    public ShopItemType ItemType { get => itemType; protected set { } }
    public int Cost { get => cost; protected set { } }
    public int Id { get => id; protected set { } }
    public Sprite ShopIcon { get => shopIcon; protected set { } }
    public GameObject Prefab { get => prefab; protected set { } }
    public Material SkinMaterial { get => skinMaterial; protected set { } }
}
