/*
 * Base for services that can be started and stopped. Start and Stop call Started or Stopped only
 * when the running flag needs to change, so repeated calls do nothing. Overrides must call the
 * base method to keep the flag correct.
 */
namespace Game {
    public abstract class GameService : IGameService {
        private bool _isRunning;

        protected GameService() {

        }

        public void Start() {
            if (!IsRunning()) {
                Started();
            }
        }

        public void Stop() {
            if (IsRunning()) {
                Stopped();
            }
        }

        public virtual void Started() {
            _isRunning = true;
        }

        public virtual void Stopped() {
            _isRunning = false;
        }

        public bool IsRunning() {
            return _isRunning;
        }

        protected virtual void Destroy() {
            Stop();
        }
    }
}
