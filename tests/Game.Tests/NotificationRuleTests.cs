/*
 * Tests NotificationCenter's listener bookkeeping on its own. A set calls every listener even when
 * the value does not change. A removed listener no longer hears sets. Setting a type that has no
 * listeners still stores its flag.
 */
using System;
using System.Collections.Generic;
using EvneTec.ForgingFighters.Notification;
using Xunit;

namespace EvneTec.ForgingFighters.Tests
{
    /// <summary>
    /// NotificationCenter keeps one flag per registered type and calls its listeners on every set.
    /// </summary>
    public class NotificationRuleTests : World
    {
        [Fact]
        public void ListenersHearEverySetInOrder()
        {
            var center = new NotificationCenter();
            var heard = new List<string>();
            Action<bool> first = value => heard.Add("first " + value);
            center.AddListener(NotificationType.Shop, first);
            center.AddListener(NotificationType.Shop, value => heard.Add("second " + value));

            center.SetActive(NotificationType.Shop, true);
            center.SetActive(NotificationType.Shop, true);
            center.RemoveListener(NotificationType.Shop, first);
            center.SetActive(NotificationType.Shop, false);
            center.SetActive(NotificationType.TrainingCenter, true);

            // The second true set is heard again by both listeners. After removal only "second"
            // hears false.
            Assert.Equal(new[] { "first True", "second True", "first True", "second True", "second False" }, heard);
            Assert.False(center.IsActive(NotificationType.Shop));
            Assert.True(center.IsActive(NotificationType.TrainingCenter));
        }
    }
}
