/*
 * Collectible shard in the world. Clicking it adds its Quantity to the pending shards through
 * Game.EarnShard and destroys it. While hovered, it reports a tooltip once the accumulated hover
 * time passes Utils.TooltipTime.
 */
using UnityEngine;

public class ManaShard : MonoBehaviour, IClickable, IHoverable {

    public string Name;
    public int Quantity;
    protected float tooltipTimer;

    public bool OnClick(Vector2 mousePos)
    {
        Game.Instance.EarnShard(Quantity);
        Destroy(gameObject);
        return true;
    }

    public string GetToolTip()
    {
        if (Quantity > 1)
        {
            // For example, Quantity 3 shows as the name followed by "x3".
            return Name + "x" + Quantity;
        }
        return Name;
    }

    public virtual bool CalcDisplayTooltip(float dTime)
    {
        tooltipTimer += dTime;
        if (tooltipTimer > Utils.TooltipTime)
        {
            return true;
        }
        return false;
    }
    public virtual void ResetHoverTime()
    {
        tooltipTimer = 0f;
    }
    public virtual Rect GetToolTipDrawPos()
    {
        return new Rect();
    }
}
