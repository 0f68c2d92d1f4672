/*
 * Holds five fixed level ids as read-only Guids, parsed from their strings once, when the class is
 * first used; a malformed string would throw at that point.
 */
using System;

// Levels of Resources/levels.json that show a tutorial
public static class TutorialIds
{
    public static readonly Guid NormalPopCorrectLevel = new Guid("ced95e0e-9be0-4e9f-b247-fac4d2b60b26");
    public static readonly Guid NormalAwardsLevel = new Guid("5785d428-aaef-47e7-b59b-fcc2aeccbeb6");
    public static readonly Guid NormalPopIncorrectLevel = new Guid("8303efcf-48a0-4f0f-a4cb-91c0df383144");
    public static readonly Guid NormalFlyOutLevel = new Guid("8935228c-f6c0-4120-a0c3-37985ecad0a1");
    public static readonly Guid NormalMemoryLevel = new Guid("ebaa4b1c-82ca-4895-88e0-df9313e0b35c");
}
