using PM_Data;

public static class G_Design
{
    /// <summary>
    /// Name of the cost icon sprite in the "UI_Default" pack, e.g. Crystal gives "ui_store_crystal";
    /// a type without an icon gives an empty name.
    /// </summary>
    public static string Get_GoodsName(E_CostType CostType)
    {
        switch (CostType)
        {
            case E_CostType.Gold: return "ui_store_gold";
            case E_CostType.Cube: return "ui_store_cube";
            case E_CostType.Crystal: return "ui_store_crystal";
            case E_CostType.Gas: return "ui_store_gas";
            case E_CostType.Point: return "ui_store_point";
            default: return string.Empty;
        }
    }
}
