/*
 * Checks two small pieces in isolation: ranges cache a drawn value until GetValue(true) draws a
 * new one, and GetParts finds parts by shape first, then by colour.
 */
using UnityEngine;
using Xunit;

public class RangeAndPartsTests {
	[Fact]
	public void RangesKeepTheirValueUntilANewOneIsAsked_AndTheIntegerMaxIsExcluded() {
		// With Min 3 and Max 4 and the maximum excluded, 3 is the only value an integer draw can
		// give.
		IntRange ints = new IntRange { Min = 3, Max = 4 };
		Assert.Equal(3, ints.GetValue());
		FloatRange floats = new FloatRange { Min = 0f, Max = 100f };
		float first = floats.GetValue();
		Assert.Equal(first, floats.GetValue());
		Assert.NotEqual(first, floats.GetValue(true));
	}

	[Fact]
	public void GetParts_TheFirstMatchingShapeWins_AndAMissingColourGivesNoParts() {
		Material blue = new Material(), red = new Material();
		Sprite first = new Sprite(), second = new Sprite();
		ObjectReferenceStorage storage = new GameObject().AddComponent<ObjectReferenceStorage>();
		storage.PARTS_STORAGE = new ShapeStorage[] {
			new ShapeStorage { SHAPE = ObjectBase.ObjectShape.Circle, SPRITE = first, COLORS = new ColorStorage[] { new ColorStorage { COLOR = ObjectBase.ObjectColor.Blue, MATERIAL = blue } } },
			new ShapeStorage { SHAPE = ObjectBase.ObjectShape.Circle, SPRITE = second, COLORS = new ColorStorage[] { new ColorStorage { COLOR = ObjectBase.ObjectColor.Red, MATERIAL = red } } }
		};
		ObjectParts parts = storage.GetParts(ObjectBase.ObjectShape.Circle, ObjectBase.ObjectColor.Blue);
		Assert.Same(first, parts.SPRITE);
		Assert.Same(blue, parts.MATERIAL);
		// Red is listed only under the second Circle entry, yet both parts come back null because
		// the lookup stops at the first Circle entry.
		parts = storage.GetParts(ObjectBase.ObjectShape.Circle, ObjectBase.ObjectColor.Red);
		Assert.Null(parts.SPRITE);
		Assert.Null(parts.MATERIAL);
	}
}
