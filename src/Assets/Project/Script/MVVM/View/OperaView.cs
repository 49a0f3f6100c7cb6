/*
 * Connects the in-game driving controls to their view model. Bound properties show or hide the NOS
 * button, cover the controls with a mask while operation is not allowed, and switch which steering
 * widgets are visible for the chosen controller type. When a binding context arrives, RCC UI
 * controller components are added to the named control objects and handed to the view model, which
 * is then told that setup is finished. The camera button finds the scene's RCC camera and switches
 * its view.
 */
using Assets.Project.Script.MVVM.ViewModels;
using uMVVM.Sources.Infrastructure;
using UnityEngine;

namespace Assets.Project.Script.MVVM.View
{
    public class OperaView : UnityGuiView<OperaViewModel>
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();
            Binder.Add<bool>(nameof(BindingContext.UseNos), OnUseNosPropertyValueChanged);
            Binder.Add<bool>(nameof(BindingContext.CanOpera), OnCanOperaPropertyValueChanged);
            Binder.Add<ControllerTypeEnum>(nameof(BindingContext.UseControllerType), OnUseControllerTypePropertyValueChanged);

            monoButtonEventComponent.BindEvent("btn_ChangeCamera", OnClickChangeCamera);
        }

        private void OnUseControllerTypePropertyValueChanged(ControllerTypeEnum oldvalue, ControllerTypeEnum newvalue)
        {
            // Each controller type shows its own layout. Touch screen shows both obj_Left and
            // obj_Right, steering wheel and joystick show only their own object, and gyro shows
            // none of the four.
            switch (newvalue)
            {
                case ControllerTypeEnum.TouchScreen:
                    monoObjEventComponent.SetObjState("obj_Left", true);
                    monoObjEventComponent.SetObjState("obj_Right", true);
                    monoObjEventComponent.SetObjState("obj_SteeringWheel", false);
                    monoObjEventComponent.SetObjState("obj_FixedJoystick", false);
                    break;
                case ControllerTypeEnum.Gyro:

                    monoObjEventComponent.SetObjState("obj_Left", false);
                    monoObjEventComponent.SetObjState("obj_Right", false);
                    monoObjEventComponent.SetObjState("obj_SteeringWheel", false);
                    monoObjEventComponent.SetObjState("obj_FixedJoystick", false);
                    break;
                case ControllerTypeEnum.SteeringWheel:
                    monoObjEventComponent.SetObjState("obj_Left", false);
                    monoObjEventComponent.SetObjState("obj_Right", false);
                    monoObjEventComponent.SetObjState("obj_SteeringWheel", true);
                    monoObjEventComponent.SetObjState("obj_FixedJoystick", false);
                    break;
                case ControllerTypeEnum.Joystick:
                    monoObjEventComponent.SetObjState("obj_Left", false);
                    monoObjEventComponent.SetObjState("obj_Right", false);
                    monoObjEventComponent.SetObjState("obj_SteeringWheel", false);
                    monoObjEventComponent.SetObjState("obj_FixedJoystick", true);
                    break;
                default:
                    // Any enum value outside these four cases throws, rather than leaving the four
                    // objects in whatever state they had.
                    throw new System.ArgumentOutOfRangeException(nameof(newvalue), newvalue, null);
            }
        }

        private void OnCanOperaPropertyValueChanged(bool oldvalue, bool newvalue)
        {
            // The mask is the inverse of CanOpera: it is shown while operation is off and hidden
            // while it is on.
            monoImageEventComponent.SetImageState("img_OperaMask", !newvalue);
        }

        private void OnUseNosPropertyValueChanged(bool oldvalue, bool newvalue)
        {
            monoObjEventComponent.SetObjState("obj_Nos", newvalue);
        }

        void OnClickChangeCamera()
        {
            // Searches the scene for an active RCC_Camera on every click; if none is found, the
            // click does nothing.
            var camera = Object.FindObjectOfType<RCC_Camera>();
            if (camera)
            {
                camera.ChangeCamera();
            }
        }
        public override void OnBindingContextChanged(OperaViewModel oldValue, OperaViewModel newValue)
        {
            base.OnBindingContextChanged(oldValue, newValue);
            // Buttons are set up only when a new context is attached; detaching to null does
            // nothing here.
            if (newValue != null)
            {
                InitOperaButton();
            }
        }

        void InitOperaButton()
        {
            // Each control object gets a newly added component, and its reference is stored on the
            // view model. The steering wheel and joystick get their own controller types instead
            // of RCC_UIController.
            BindingContext.NOSButton = monoObjEventComponent.GetObjString("obj_Nos").gameObject.AddComponent<RCC_UIController>();
            BindingContext.headLightsButton = monoObjEventComponent.GetObjString("obj_Headlights").gameObject.AddComponent<RCC_UIController>();
            BindingContext.leftButton = monoObjEventComponent.GetObjString("obj_Left").gameObject.AddComponent<RCC_UIController>();
            BindingContext.rightButton = monoObjEventComponent.GetObjString("obj_Right").gameObject.AddComponent<RCC_UIController>();
            BindingContext.gasButton = monoObjEventComponent.GetObjString("obj_Gas").gameObject.AddComponent<RCC_UIController>();
            BindingContext.brakeButton = monoObjEventComponent.GetObjString("obj_Brake").gameObject.AddComponent<RCC_UIController>();
            BindingContext.hornButton = monoObjEventComponent.GetObjString("obj_Horn").gameObject.AddComponent<RCC_UIController>();
            BindingContext.steeringWheelNOSButton = monoObjEventComponent.GetObjString("obj_SteeringWheelNos").gameObject.AddComponent<RCC_UIController>();
            BindingContext.steeringWheel = monoObjEventComponent.GetObjString("obj_SteeringWheel").gameObject.AddComponent<RCC_UISteeringWheelController>();
            BindingContext.fixedJoystick = monoObjEventComponent.GetObjString("obj_FixedJoystick").gameObject.AddComponent<RCC_UIJoystick>();


            // Called last, so the view model is told only after all ten references have been
            // assigned.
            BindingContext.OperaButtonComplete();
        }
    }
}
