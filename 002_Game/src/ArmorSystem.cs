/*
 * Actor component that raises the actor's maximum HP by a configured amount when the actor starts,
 * provided the actor has a damage controller.
 */
using Game.Actor;
using Game.Common;
using Game.Damage;
using Game.Resource;

public class ArmorSystem : ActorComponent, IResource, ISystem
{
    private float    _additionalHp;
    private string   _id;

    public ArmorSystem(ArmorSystemConfig config)
    {
        _additionalHp = config.additionalHp;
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
            // Only the maximum changes; current HP is left as it is here.
            damageController.maxHP += _additionalHp;
        }
    }
}
