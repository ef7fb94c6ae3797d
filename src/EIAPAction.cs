/// <summary>
/// Store order types. 1 is the revive that ReBornPackPanel orders.
/// </summary>
public enum EIAPAction { PetPackage = 0, ReBornPackage = 1, TeacherPackage, SuperManPackage, GGPackage, BigDiamond, PurchasePackage33, PurchasePackage34, PurchasePackage35 }
