/*
 * Tests WbEventManager by subscribing handlers that append "who:id" strings to heard, firing
 * events and playing frames through host so timed subscriptions get their turn. The order of heard
 * shows how duplicates, one-shots, changes made during dispatch, clearData and a throwing timed
 * handler behave.
 */
using System.Collections.Generic;
using Xunit;

// Job 17: the event bus. Its maps are static, so each test starts from clearData.
public class EventTests : ProjectTest {
	readonly List<string> heard = new List<string>();
	/// <summary>
	/// getValue throws KeyNotFoundException when the parameter has no id, and the last test relies
	/// on that.
	/// </summary>
	WbEventManager.WbOnEventTrigger record(string who) { return p => heard.Add(who + ":" + p.getValue<string>("id")); }
	static WbEventParameter parameter(string id) { var p = new WbEventParameter(); p.addParameter("id", id); return p; }

	public EventTests() { WbEventManager.clearData(); }

	[Fact]
	public void subscribersOneShotsAndTimedEventsFireInPlayMode() {
		host("create events", "add events WbEventManager");
		WbEventManager.WbOnEventTrigger always = record("always"), once = record("once"), timed = record("timed");
		WbEventManager.subscribeEvent(WbEvents.CONNECT_TRAILER, always);
		// The second subscription of the same handler adds nothing, so always:a is heard once.
		WbEventManager.subscribeEvent(WbEvents.CONNECT_TRAILER, always);
		WbEventManager.subscribeOneShotEvent(WbEvents.CONNECT_TRAILER, once);
		WbEventManager.subscribeTimedEvent(WbEvents.CONNECT_TRAILER, timed, 0.05f);

		WbEventManager.fireEvent(WbEvents.CONNECT_TRAILER, parameter("a"));
		Assert.Equal(new[] { "always:a", "once:a" }, heard);
		// Three frames are too few for the 0.05 s delay. After two more, the timed call has run
		// once and its entry is removed.
		host("play 3");
		Assert.Equal(2, heard.Count);
		host("play 2");
		Assert.Equal(new[] { "always:a", "once:a", "timed:a" }, heard);
		Assert.False(WbEventManager.timedEventTrigger.ContainsKey(WbEvents.CONNECT_TRAILER));

		// b reaches only always, since the one-shot and the timed call are used up. After the
		// unsubscribe, c reaches nobody.
		WbEventManager.fireEvent(WbEvents.CONNECT_TRAILER, parameter("b"));
		WbEventManager.unsubscribeEvent(WbEvents.CONNECT_TRAILER, always);
		WbEventManager.fireEvent(WbEvents.CONNECT_TRAILER, parameter("c"));
		host("play 5");
		Assert.Equal(new[] { "always:a", "once:a", "timed:a", "always:b" }, heard);
	}

	[Fact]
	public void fireWithoutParameterAndClearData() {
		WbEventParameter got = null;
		WbEventManager.subscribeEvent("ping", p => got = p);
		WbEventManager.subscribeOneShotEvent("ping", p => heard.Add("once"));
		// Firing without a parameter still passes a non-null parameter that holds no keys.
		WbEventManager.fireEvent("ping");
		Assert.NotNull(got);
		Assert.Throws<KeyNotFoundException>(() => got.getValue<string>("id"));
		WbEventManager.fireEvent("nobody listens");
		WbEventManager.unsubscribeEvent("nobody listens", p => { });

		// A handler may unsubscribe itself or subscribe others while the event runs.
		WbEventManager.WbOnEventTrigger self = null;
		self = p => { heard.Add("self"); WbEventManager.unsubscribeEvent("ping", self); WbEventManager.subscribeEvent("ping", record("late")); };
		WbEventManager.subscribeEvent("ping", self);
		// On x, self logs, removes itself and adds late, which misses x. On y only late runs, so
		// heard gets late:y.
		WbEventManager.fireEvent("ping", parameter("x"));
		WbEventManager.fireEvent("ping", parameter("y"));
		Assert.Equal(new[] { "once", "self", "late:y" }, heard);

		WbEventParameter data = parameter("z");
		data.addParameter("count", 3);
		Assert.Equal(3, data.getValue<int>("count"));
		Assert.Throws<System.ArgumentException>(() => data.addParameter("count", 4));
		data.clearParameterData();
		Assert.Throws<KeyNotFoundException>(() => data.getValue<int>("count"));

		WbEventManager.subscribeTimedEvent("ping", p => heard.Add("timed"), 1f);
		// clearData drops the subscriptions and the pending timed call, so w reaches nobody.
		WbEventManager.clearData();
		WbEventManager.fireEvent("ping", parameter("w"));
		Assert.Equal(3, heard.Count);
		Assert.Empty(WbEventManager.eventTrigger);
		Assert.Empty(WbEventManager.timedEventTrigger);
	}

	[Fact]
	public void eachSubscriptionFiresOnceWhateverHappensMeanwhile() {
		host("create events", "add events WbEventManager");
		WbEventManager.WbOnEventTrigger timed = record("timed");
		WbEventManager.subscribeTimedEvent("dump", timed, 0.05f);
		WbEventManager.subscribeTimedEvent("dump", timed, 0.05f);
		WbEventManager.fireEvent("dump", parameter("a"));
		WbEventManager.fireEvent("dump", parameter("b"));
		Assert.DoesNotContain("Exception", host("play 5"));
		// Neither the duplicate timed subscription nor the second fire adds a call.
		Assert.Equal(new[] { "timed:a" }, heard);

		WbEventManager.subscribeTimedEvent("dump", timed, 0.05f);
		WbEventManager.fireEvent("dump", parameter("c"));
		WbEventManager.clearData();
		host("play 5");
		Assert.Single(heard);

		// A one-shot handler may subscribe the next one-shot, which waits for the next fire.
		WbEventManager.subscribeOneShotEvent("dump", p => { heard.Add("first"); WbEventManager.subscribeOneShotEvent("dump", record("next")); });
		WbEventManager.fireEvent("dump", parameter("d"));
		WbEventManager.fireEvent("dump", parameter("e"));
		WbEventManager.fireEvent("dump", parameter("f"));
		// d runs first and subscribes next, e reaches next, and f finds nothing.
		Assert.Equal(new[] { "timed:a", "first", "next:e" }, heard);

		// A timed handler that throws is logged, and play goes on.
		WbEventManager.subscribeTimedEvent("dump", timed, 0.05f);
		// With no parameter, the timed handler's getValue throws. The output shows the exception,
		// and all five frames still play.
		WbEventManager.fireEvent("dump");
		string output = host("play 5");
		Assert.Contains("KeyNotFoundException", output);
		Assert.Contains("played 5 frames", output);
	}
}
