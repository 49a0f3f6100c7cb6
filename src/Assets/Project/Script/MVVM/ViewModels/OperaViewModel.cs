/*
 * Feeds on-screen driving controls into every RCC car in the scene. When the reveal finishes, it
 * collects all RCC_CarControllerV3 instances, reads the selected car's NOS option, blocks control
 * and maps the saved controller type onto RCC_Settings. OperaButtonComplete then starts a
 * per-frame coroutine on GlobalStart. Each frame that coroutine reads the buttons, takes steering
 * from the active control mode only, and writes gas, brake, steer, handbrake, boost, lights and
 * horn into each car whose canControl is set. OnFinishHide stops the routine. The car array must
 * be filled by OnFinishReveal before the routine starts, because the routine loops over it every
 * frame.
 */
using Assets.Sources.Core.Infrastructure;
using uMVVM.Sources.Infrastructure;
using UnityEngine;

namespace Assets.Project.Script.MVVM.ViewModels
{
    public class OperaViewModel : ViewModelBase
    {
        #region BindableProperty
        /// <summary>
        /// Starts false on each reveal and changes only through SetCanOperaState.
        /// </summary>
        public BindableProperty<bool> CanOpera = new BindableProperty<bool>();
        public BindableProperty<ControllerTypeEnum> UseControllerType = new BindableProperty<ControllerTypeEnum>();
        public BindableProperty<bool> UseNos = new BindableProperty<bool>();
        #endregion

        #region UI

        /// <summary>
        /// Buttons read through GetInput may be left unassigned. headLightsButton and hornButton
        /// are read directly for every controllable car, so they must be set.
        /// </summary>
        public RCC_UIController brakeButton;
        public RCC_UIController gasButton;
        public GameObject gearButton;
        public RCC_UIController handbrakeButton;
        public RCC_UIController headLightsButton;
        public RCC_UIController hornButton;
        public RCC_UIController leftButton;
        public RCC_UIController rightButton;
        public RCC_UIController NOSButton;
        public RCC_UIJoystick fixedJoystick;
        public RCC_UIController steeringWheelNOSButton;
        public RCC_UISteeringWheelController steeringWheel;
        #endregion
        float brakeInput;
        /// <summary>
        /// Captured once per reveal, so cars spawned later get no input from this routine.
        /// </summary>
        RCC_CarControllerV3[] carControllers;
        float fixedJoystickInput;
        float gasInput;
        float gyroInput;
        float handbrakeInput;
        float leftInput;

        /// <summary>
        /// 1 is the neutral boost value, because the gas formula adds NOSInput - 1.
        /// </summary>
        private float NOSInput = 1f;

        private Vector3 orgBrakeButtonPos;
        float rightInput;
        float steeringWheelInput;

        /// <summary>
        /// Holds the running routine, so OnFinishHide stops that same instance.
        /// </summary>
        System.Collections.IEnumerator mobileInputRoutine;

        #region GetSet

        #endregion

        public override void OnFinishReveal()
        {
            base.OnFinishReveal();
            carControllers = Object.FindObjectsOfType<RCC_CarControllerV3>();
            UseNos.Value =  DataManager.Instance.userModel.Data.GetSelConstCarModel().GetSelHaveCarModel().UseNos;
            CanOpera.Value = false;
            UpdateOperaUI();
        }

        public void UpdateOperaUI()
        {
            // The saved option sets RCC's mode, which the input routine branches on. An unknown
            // value throws before UseControllerType is updated.
            switch (DataManager.Instance.optionsModel.Data.ControllerTypeEnum)
            {
                case ControllerTypeEnum.TouchScreen:
                    RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.TouchScreen;
                    break;
                case ControllerTypeEnum.Gyro:
                    RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.Gyro;
                    break;
                case ControllerTypeEnum.SteeringWheel:
                    RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.SteeringWheel;
                    break;
                case ControllerTypeEnum.Joystick:
                    RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.Joystick;
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(UseControllerType), UseControllerType.Value, null);
            }
            // Published after RCC_Settings changes, so bound views switch controls to match the
            // active mode.
            UseControllerType.Value = DataManager.Instance.optionsModel.Data.ControllerTypeEnum;
        }

        public void SetCanOperaState(bool flag)
        {
            CanOpera.Value = flag;
        }

        public override void OnFinishHide()
        {
            base.OnFinishHide();
            // The null check makes a hide before any start, or a second hide, do nothing.
            if (mobileInputRoutine != null)
            {
                GlobalStart.Instance.StopCoroutine(mobileInputRoutine);
                mobileInputRoutine = null;
            }
        }

        /// <summary>
        /// Each call starts a new routine and replaces the stored reference, and OnFinishHide stops
        /// only the one stored last, so call this once per reveal.
        /// </summary>
        public void OperaButtonComplete()
        {
            mobileInputRoutine = UpdateMobileInput();
            GlobalStart.Instance.StartCoroutine(mobileInputRoutine);
        }

        private float GetInput(RCC_UIController button)
        {
            // A missing button reads as released, so optional buttons can be left unassigned.
            if (button == null)
            {
                return 0f;
            }
            return button.input;
        }

        System.Collections.IEnumerator UpdateMobileInput()
        {
            while (true)
            {
                // One pass per frame, after rendering.
                yield return new WaitForEndOfFrame();

                // Mobile Inputs.
                switch (RCC_Settings.Instance.mobileController)
                {
                    // Each mode sets its own steering source and zeroes the rest, so the sum
                    // written to the cars comes from one source.
                    case RCC_Settings.MobileController.TouchScreen:

                        leftInput = GetInput(leftButton);
                        rightInput = GetInput(rightButton);

                        gyroInput = 0f;
                        steeringWheelInput = 0f;
                        fixedJoystickInput = 0f;

                        break;
                    case RCC_Settings.MobileController.Gyro:

                        // Tilt steering: the device's sideways acceleration scaled by RCC's gyro
                        // sensitivity.
                        gyroInput = Input.acceleration.x * RCC_Settings.Instance.gyroSensitivity;

                        leftInput = 0f;
                        rightInput = 0f;
                        steeringWheelInput = 0f;
                        fixedJoystickInput = 0f;

                        break;
                    case RCC_Settings.MobileController.SteeringWheel:

                        if (steeringWheel)
                        {
                            steeringWheelInput = steeringWheel.input;
                        }
                        else
                        {
                            steeringWheelInput = 0;
                        }

                        leftInput = 0f;
                        rightInput = 0f;
                        gyroInput = 0f;
                        fixedJoystickInput = 0f;

                        break;
                    case RCC_Settings.MobileController.Joystick:

                        if (fixedJoystick)
                        {
                            fixedJoystickInput = fixedJoystick.inputHorizontal;
                        }
                        else
                        {
                            fixedJoystickInput = 0;
                        }

                        steeringWheelInput = 0f;
                        leftInput = 0f;
                        rightInput = 0f;
                        gyroInput = 0f;

                        break;
                    default:
                        throw new System.ArgumentOutOfRangeException();
                }

                gasInput = GetInput(gasButton);
                brakeInput = GetInput(brakeButton);
                handbrakeInput = GetInput(handbrakeButton);
                // Both NOS buttons add together. Released gives 0, clamped to 1 for no boost. A
                // full press gives 2.5. A partial 0.6 gives 1.5.
                NOSInput = Mathf.Clamp((GetInput(NOSButton) + GetInput(steeringWheelNOSButton)) * 2.5f, 1f, 2.5f);

                for (int i = 0; i < carControllers.Length; i++)
                {
                    // Cars with canControl off keep whatever input they last had.
                    if (carControllers[i].canControl)
                    {
                        // Boost also pushes the throttle. With NOS at 2.5 and no gas, 0 + 1.5
                        // clamps to 1, so boosting means full gas. At NOS 1 the gas passes through
                        // unchanged.
                        carControllers[i].gasInput = Mathf.Clamp01(gasInput + (NOSInput - 1f));

                        carControllers[i].brakeInput = brakeInput;

                        // Left subtracts and the other sources add. Touch-screen left alone gives
                        // -1, and the value is not clamped here.
                        carControllers[i].steerInput = -leftInput + rightInput + steeringWheelInput + gyroInput + fixedJoystickInput;

                        carControllers[i].handbrakeInput = handbrakeInput;

                        carControllers[i].boostInput = NOSInput;

                        carControllers[i].highBeamHeadLightsOn = headLightsButton.pressing;

                        carControllers[i].hornOn = hornButton.pressing;
                    }
                }
            }
        }
    }
}
