using BattleMechs.Client.Message.Buff;
using MVCS.View.Buffs;
using Solvovel.App.MVCS.Commands;
using Solvovel.App.MVCS.Installer;
using Zenject;

namespace MVCS.Controller
{
    /// <summary>
    /// Opens the buff's info popup, as the buff shop does: its mediator reads the buff bound under
    /// "ChoosenBuffId".
    /// </summary>
    public class ShowBuffInfoCommand : ICommand
    {
        [Inject(Id = MVCSInstallerKeys.ContextContainer)]
        private DiContainer _container;

        [Inject] private BuffInfo _buff;

        public void Execute()
        {
            _container.RebindId<BuffInfo>("ChoosenBuffId").FromInstance(_buff);
            BuffInfoPopupView.Create();
        }
    }
}
