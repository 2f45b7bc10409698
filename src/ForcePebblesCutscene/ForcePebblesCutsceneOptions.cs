/*
 * Remix options for the mod: two boolean settings, both defaulting to true, and one Options tab
 * with a checkbox for each. Two labels share the same position, and Update shows one of them
 * depending on the IsActive checkbox's current value.
 */
using BepInEx.Logging;
using Menu.Remix.MixedUI;
using Menu.Remix.MixedUI.ValueTypes;
using UnityEngine;

namespace ForcePebblesCutscene
{
    public class ForcePebblesCutsceneOptions : OptionInterface
    {
        private readonly ManualLogSource Logger;

        public readonly Configurable<bool> IsActive;
        public readonly Configurable<bool> ForceMark;

        private UIelement[] UIArrIsActive;

        public ForcePebblesCutsceneOptions(ForcePebblesCutscene modInstance, ManualLogSource loggerSource)
        {
            Logger = loggerSource;
            IsActive = config.Bind("IsActive", true);
            ForceMark = config.Bind("ForceMark", true);
        }

        public override void Initialize()
        {
            OpTab optionsTab = new(this, "Options");
            Tabs = [optionsTab];
            // Element order is relied on by Update: index 2 must be the IsActive checkbox, and 3
            // and 4 must be the two status labels.
            UIArrIsActive =
            [
                new OpLabel(10f, 550f, "Options", true),

                new OpLabel(10f, 520f, "Is mod active?"),
                new OpCheckBox(IsActive, 10f, 490f),

                new OpLabel(1f, 460f, "Now overrides Five Pebbles' behaviour for Survivor's campaign"){color = Color.red},
                new OpLabel(1f, 460f, "Patch is not active currently"){color = new Color(60f / 255f, 65f / 255f, 81f / 255f)},

                new OpLabel(10f, 430f, "Force cutscene with Mark"),
                new OpCheckBox(ForceMark, 10f, 400f){description = "Disable this setting to return original behavior if player already has Mark"}
            ];

            optionsTab.AddItems(UIArrIsActive);
        }
        /// <summary>
        /// Reads the checkbox's current value, not the saved config, so the label switches as soon
        /// as it is ticked.
        /// </summary>
        public override void Update()
        {
            if (((OpCheckBox)UIArrIsActive[2]).GetValueBool())
            {
                ((OpLabel)UIArrIsActive[3]).Show();
                ((OpLabel)UIArrIsActive[4]).Hide();
            }

            else
            {
                ((OpLabel)UIArrIsActive[3]).Hide();
                ((OpLabel)UIArrIsActive[4]).Show();
            }
        }
    }
}
