using System;
using System.Windows;
using System.Windows.Media.Imaging;
using Bootloader;
using fw_upgrader_gui.BootloaderModes;

namespace fw_upgrader_gui
{
    /// <summary>
    /// The upgrade wizard: it walks the steps of the mode that the device's bootloader version
    /// calls for. A step that the device must finish (the mode waits for it, or the user can't
    /// move on from it) is run on the device, and its success or error text shows the result.
    /// </summary>
    public partial class MainWindow : Window
    {
        private static readonly Step_Enum[] V100Steps = { Step_Enum.PROGRAM_START, Step_Enum.GOST_FLASH_INIT, Step_Enum.VERIFY_PROGRAM, Step_Enum.RESET_UNIT };
        private static readonly Step_Enum[] V102Steps = { Step_Enum.START, Step_Enum.READ_VERSION, Step_Enum.SMMC_SEND_CHANGES, Step_Enum.REBOOT_DEVICE };

        private readonly BootloaderDevice m_device;
        private readonly IBootModeInterface m_mode;
        private readonly Step_Enum[] m_steps;
        private int m_stepIndex;

        private int ActiveStep
        {
            get { return (int)m_steps[m_stepIndex]; }
        }

        public MainWindow(bool recovery)
        {
            InitializeComponent();
            if (recovery)
            {
                Title = "Firmware recovery";
            }

            m_device = new BootloaderDevice();
            if (m_device.Version == 102)
            {
                m_mode = new V102Bootloader();
                m_steps = V102Steps;
            }
            else
            {
                m_mode = new V100Bootloader();
                m_steps = V100Steps;
            }

            ShowStep(0);
        }

        private async void ShowStep(int index)
        {
            m_stepIndex = index;
            int step = ActiveStep;
            m_Instruction.Text = m_mode.GetInstructionString(step);
            m_Image.Source = LoadAsset(m_mode.GetImageString(step));
            m_Gif.Source = LoadAsset(m_mode.GetGifString(step));
            m_Result.Text = string.Empty;

            if (!m_mode.IsWaitRequired(step) && m_mode.CanNext(step))
            {
                UpdateButtons(true);
                return;
            }

            // Held until the device reports the step done.
            m_BackButton.IsEnabled = false;
            m_NextButton.IsEnabled = false;
            m_CloseButton.IsEnabled = m_mode.CanClose(step);
            bool done = await m_device.RunStepAsync(step);
            if (!IsLoaded || step != ActiveStep)
            {
                return;
            }

            m_Gif.Source = null;
            m_Result.Text = done ? m_mode.GetSuccessString(step) : m_mode.GetErrorString(step);
            if (done && !m_mode.CanNext(step) && m_stepIndex < m_steps.Length - 1)
            {
                // The user can't move on from this step, so its success moves on.
                ShowStep(m_stepIndex + 1);
                return;
            }
            UpdateButtons(done);
        }

        private void UpdateButtons(bool canMoveOn)
        {
            int step = ActiveStep;
            m_BackButton.IsEnabled = m_stepIndex > 0 && m_mode.CanBack(step);
            m_NextButton.IsEnabled = canMoveOn && m_stepIndex < m_steps.Length - 1 && m_mode.CanNext(step);
            m_CloseButton.IsEnabled = m_mode.CanClose(step);
        }

        private static BitmapImage LoadAsset(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            return new BitmapImage(new Uri("pack://application:,,,/Assets/" + name));
        }

        private void Back_Click(object sender, RoutedEventArgs e)
        {
            ShowStep(m_stepIndex - 1);
        }

        private void Next_Click(object sender, RoutedEventArgs e)
        {
            ShowStep(m_stepIndex + 1);
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
