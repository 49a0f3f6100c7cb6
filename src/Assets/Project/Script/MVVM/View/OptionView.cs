/*
 * Two-way link between the settings panel and its view model. Toggle events call the view model's
 * setters. The bound property handlers push values back into the toggles and apply them to the
 * engine: quality level, pixel light count, the scene's flare layer and the bloom effect. The
 * graphics-level and controller-type toggles act only when a toggle turns on, while bloom,
 * high-quality lights and flares pass both states.
 */
using Assets.Project.Script.MVVM.ViewModels;
using uMVVM.Sources.Infrastructure;
using UnityEngine;
using Assets.uMVVM.Sources.Core.View;
using Assets.Sources.Core.Infrastructure;
using UnityStandardAssets.ImageEffects;

namespace Assets.Project.Script.MVVM.View
{
    public class OptionView : UnityGuiView<OptionViewModel>
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();
            Binder.Add<GraphicsLevelEnum>(nameof(BindingContext.QualityLevel), OnQualityLevelPropertyValueChanged);
            Binder.Add<ControllerTypeEnum>(nameof(BindingContext.ControllerType), OnControllerTypePropertyValueChanged);
            Binder.Add<bool>(nameof(BindingContext.Bloom), OnBloomPropertyValueChanged);
            Binder.Add<bool>(nameof(BindingContext.HQLights), OnHQLightsPropertyValueChanged);
            Binder.Add<bool>(nameof(BindingContext.Flares), OnFlaresPropertyValueChanged);





            monoToggleEventComponent.BindEvent("tog_Low", OnTogGraphicsLow);
            monoToggleEventComponent.BindEvent("tog_Medium", OnTogGraphicsMedium);
            monoToggleEventComponent.BindEvent("tog_High", OnTogGraphicsHigh);

            monoToggleEventComponent.BindEvent("tog_Bloom", OnTogBloom);

            monoToggleEventComponent.BindEvent("tog_HQLights", OnTogHQLights);

            monoToggleEventComponent.BindEvent("tog_Flares", OnTogFlares);

            monoToggleEventComponent.BindEvent("tog_Gyro", OnTogGyro);
            monoToggleEventComponent.BindEvent("tog_TouchScreen", OnTogTouchScreen);
            monoToggleEventComponent.BindEvent("tog_SteeringWheel", OnTogSteeringWheel);
            monoToggleEventComponent.BindEvent("tog_Joystick", OnTogJoystick);

            monoButtonEventComponent.BindEvent("btn_Close", OnClickClose);
        }

        private void OnTogTouchScreen(bool obj)
        {
            // Acting only on true ignores the event a toggle sends when it is switched off, so
            // deselecting an option never sets a controller type.
            if (obj)
            {
                BindingContext.SetControllerType(ControllerTypeEnum.TouchScreen);
            }
        }

        private void OnTogSteeringWheel(bool obj)
        {
            if (obj)
            {
                BindingContext.SetControllerType(ControllerTypeEnum.SteeringWheel);
            }
        }

        private void OnTogJoystick(bool obj)
        {
            if (obj)
            {
                BindingContext.SetControllerType(ControllerTypeEnum.Joystick);
            }
        }

        private void OnTogGyro(bool obj)
        {
            if (obj)
            {
                BindingContext.SetControllerType(ControllerTypeEnum.Gyro);
            }
        }

        private void OnTogFlares(bool obj)
        {
            // On/off options forward the raw value, so switching the toggle off turns the option
            // off.
            BindingContext.SetFlares(obj);
        }

        private void OnTogHQLights(bool obj)
        {
            BindingContext.SetHQLights(obj);
        }

        private void OnTogBloom(bool obj)
        {
            BindingContext.SetBloom(obj);
        }

        private void OnTogGraphicsHigh(bool obj)
        {
            if (obj)
            {
                BindingContext.SetQualityLevel(GraphicsLevelEnum.High);
            }
        }

        private void OnTogGraphicsMedium(bool obj)
        {
            if (obj)
            {
                BindingContext.SetQualityLevel(GraphicsLevelEnum.Medium);
            }
        }

        private void OnTogGraphicsLow(bool obj)
        {
            if (obj)
            {
                BindingContext.SetQualityLevel(GraphicsLevelEnum.Low);
            }
        }

        void OnClickClose()
        {
            Singleton<ViewManager>.Instance.HideView<OptionView>();
        }

        private void OnControllerTypePropertyValueChanged(ControllerTypeEnum oldvalue, ControllerTypeEnum newvalue)
        {
            // The toggle name is built from the enum member name, so ControllerTypeEnum.Joystick
            // gives "tog_Joystick"; each member needs a toggle with the matching name.
            string togName = $"tog_{newvalue.ToString()}";
            monoToggleEventComponent.SetToggleValue(togName, true);
        }

        private void OnFlaresPropertyValueChanged(bool oldvalue, bool newvalue)
        {
            // Uses an active FlareLayer found in the scene; if none is found, only the toggle is
            // updated.
            var flareLayer = UnityEngine.Object.FindObjectOfType<FlareLayer>();
            if (flareLayer)
            {
                if (newvalue)
                {
                    flareLayer.enabled = true;
                }
                else
                {
                    flareLayer.enabled = false;
                }
            }
            // The toggle is set after the flare layer, so the panel shows the value even when no
            // layer exists.
            monoToggleEventComponent.SetToggleValue("tog_Flares", newvalue);
        }

        private void OnHQLightsPropertyValueChanged(bool oldvalue, bool newvalue)
        {
            if (newvalue)
            {
                // Ten per-pixel lights when on and none when off; this writes the global
                // QualitySettings, not a per-camera value.
                QualitySettings.pixelLightCount = 10;
            }
            else
            {
                QualitySettings.pixelLightCount = 0;
            }
            monoToggleEventComponent.SetToggleValue("tog_HQLights", newvalue);
        }

        private void OnBloomPropertyValueChanged(bool oldvalue, bool newvalue)
        {
            BloomOptimized bloom = UnityEngine.Object.FindObjectOfType(typeof(BloomOptimized)) as BloomOptimized;
            if (bloom)
            {
                if (newvalue)
                {
                    // Enabled is written only when it differs from the wanted state.
                    if (bloom.enabled == false)
                        bloom.enabled = true;
                }
                else
                {
                    if (bloom.enabled == true)
                        bloom.enabled = false;
                }
            }

            monoToggleEventComponent.SetToggleValue("tog_Bloom", newvalue);
        }

        private void OnQualityLevelPropertyValueChanged(GraphicsLevelEnum oldvalue, GraphicsLevelEnum newvalue)
        {
            // Low, Medium or High gives "tog_Low", "tog_Medium" or "tog_High", matching the
            // toggles bound in OnInitialize.
            string togName = $"tog_{newvalue.ToString()}";
            monoToggleEventComponent.SetToggleValue(togName, true);
            // The enum's integer value is used directly as the index into the project's quality
            // levels. Passing true applies expensive changes such as anti-aliasing at once.
            QualitySettings.SetQualityLevel((int)newvalue, true);
        }
    }
}
