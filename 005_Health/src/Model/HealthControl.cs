/*
 * On/off switch that HealthLogic reads before storing each tick; it starts disabled until Enable
 * is called.
 */
namespace Health.Model
{
    public class HealthControl
    {
        public bool IsEnabled = false;

        public void Enable()
        {
            IsEnabled = true;
        }

        public void Disable()
        {
            IsEnabled = false;
        }

        public HealthControl()
        {
            Disable();
        }
    }
}
