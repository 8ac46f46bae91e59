// Stand-in for the Unity scene's skill menu prefab, which can't be had here: builds the prefab as
// the editor would have saved it and instantiates it.
using System.Reflection;
using Fensalix.Coffee.Controller;
using UnityEngine;

namespace Fensalix.Coffee.Scene
{
    public sealed partial class CoffeeScene
    {
        #region Fields

        private const float c_MenuItemHeight = 40f;

        private const float c_MenuItemMarginY = 4f;

        /// <summary>
        /// The skill menu prefab, built on first use.
        /// </summary>
        private GameObject m_SkillListMenuPrefab;

        #endregion

        #region Methods

        /// <summary>
        /// A new skill menu object, carrying a SkillListMenuView.
        /// </summary>
        public GameObject CreateSkillListMenuObject()
        {
            m_SkillListMenuPrefab ??= CreateSkillListMenuPrefab();
            return Object.Instantiate(m_SkillListMenuPrefab, null);
        }

        /// <summary>
        /// The prefabs lie under an inactive holder, as assets lie outside the scene, so that no
        /// Awake runs on them and no menu finds their items.
        /// </summary>
        private GameObject CreateSkillListMenuPrefab()
        {
            var holder = new GameObject("SkillMenuPrefabs");
            holder.SetActive(false);

            var item = new GameObject("SkillMenuItem");
            item.transform.SetParent(holder.transform);
            item.AddComponent<RectTransform>().sizeDelta = new Vector2(0f, c_MenuItemHeight);
            SetSerializedField(item.AddComponent<SkillMenuItem>(), "m_Scene", this);

            var menu = new GameObject("SkillListMenu");
            menu.transform.SetParent(holder.transform);
            var scrollView = new GameObject("ScrollView");
            scrollView.transform.SetParent(menu.transform);
            SetSerializedField(scrollView.AddComponent<SkillMenuScrollView>(), "m_Scene", this);
            var selectingSkill = new GameObject("SelectingSkill");
            selectingSkill.transform.SetParent(menu.transform);
            SetSerializedField(selectingSkill.AddComponent<SkillMenuSelectingSkillView>(), "m_Scene", this);

            // The items' anchor position is left at (0, 0).
            var view = menu.AddComponent<SkillListMenuView>();
            SetSerializedField(view, "m_MenuItemPrefab", item);
            SetSerializedField(view, "m_MenuItemMarginY", c_MenuItemMarginY);
            SetSerializedField(view, "m_ScrollViewObject", scrollView);
            SetSerializedField(view, "m_SelectingSkillViewObject", selectingSkill);
            return menu;
        }

        /// <summary>
        /// Sets a private serialized field, as the engine does when it loads an object.
        /// </summary>
        private static void SetSerializedField(Component component, string fieldName, object value)
        {
            component.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
        }

        #endregion
    }
}
