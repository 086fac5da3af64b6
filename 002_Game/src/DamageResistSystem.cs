/*
 * Actor component that cuts a fixed amount from the damage of each pending HP change before it is
 * applied. It hooks the damage controller's pre-change event when the actor starts and unhooks it
 * when the component is removed.
 */
using Game.Actor;
using Game.Common;
using Game.Damage;
using Game.Resource;

public class DamageResistSystem : ActorComponent, IResource, ISystem
{
    private float   _discardDamageAmount;
    private string  _id;

    public DamageResistSystem(DamageResistSystemConfig config)
	{
        _discardDamageAmount = config.discardDamageAmount;
        _id = config.id;
    }

	#region IResource impl

	public string id
	{
		get { return _id; }
	}

    #endregion

    public override void OnActorStart()
    {
        var damageController = Iface.FindIface<IDamageController>(actor);
        if (damageController != null)
        {
            damageController.WillHPChangeEvent += WillDamaged;
        }
    }

    protected override void RemoveComponent()
    {
        var damageController = Iface.FindIface<IDamageController>(actor);
        if (damageController != null)
        {
            damageController.WillHPChangeEvent -= WillDamaged;
        }
        base.RemoveComponent();
    }

    protected virtual void WillDamaged(IDamageController damageController, DamageInfo damageInfo)
    {
        // The subtraction writes into damageInfo itself, so the controller sees the reduced value,
        // and results below zero clamp to 0: with 5 discarded, 3 damage becomes 0 and 8 becomes 3.
        if ((damageInfo.damage -= _discardDamageAmount) < 0)
        {
            damageInfo.damage = 0;
        }
    }
}
