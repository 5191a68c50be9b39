/*
 * Plays the drag-and-drop puzzle by sending Unity UI pointer events straight to the pieces and
 * their drop zones. The constructor starts the puzzle, lets a frame pass, and picks out the single
 * active set of pieces; Single throws if no set or more than one set is active. Drop sends
 * begin-drag, drop and end-drag in the order the EventSystem uses. The tests check the preview,
 * the zone highlights, snapping, and the order in which completion events fire.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class PuzzleTests : GameTest
{
    readonly PuzzleManager puzzle;
    readonly int setIndex;
    readonly GameObject[] pieces;

    public PuzzleTests()
    {
        Load("Gameplay");
        puzzle = Object.FindObjectOfType<PuzzleManager>(true);
        puzzle.StartPuzzle();
        Engine.Step();
        var sets = puzzle.PuzzleContainer.transform;
        // Exactly one child set of the container may be active after StartPuzzle.
        setIndex = Enumerable.Range(0, sets.childCount).Single(i => sets.GetChild(i).gameObject.activeSelf);
        var set = sets.GetChild(setIndex);
        pieces = Enumerable.Range(0, set.childCount).Select(i => set.GetChild(i).gameObject).ToArray();
    }

    GameObject Piece(int i) => pieces[i];
    /// <summary>
    /// Each piece's Dragger names the zone that counts as correct for that piece.
    /// </summary>
    static Droper Zone(GameObject piece) => piece.GetComponent<Dragger>().DropeZone;
    /// <summary>
    /// pointerDrag has to name the piece so that a zone receiving the drop knows which piece
    /// arrived.
    /// </summary>
    static PointerEventData Pointer(GameObject piece) => new PointerEventData(EventSystem.current) { pointerDrag = piece, dragging = true };

    /// <summary>
    /// The drop reaches the zone between the piece's begin-drag and end-drag, so the piece is
    /// judged while it is still being dragged.
    /// </summary>
    static void Drop(GameObject piece, Droper zone)
    {
        var data = Pointer(piece);
        ExecuteEvents.Execute(piece, data, ExecuteEvents.beginDragHandler);
        ExecuteEvents.Execute(zone.gameObject, data, ExecuteEvents.dropHandler);
        ExecuteEvents.Execute(piece, data, ExecuteEvents.endDragHandler);
    }

    [Fact]
    public void StartPuzzle_shows_one_set_and_its_preview()
    {
        Assert.True(puzzle.gameObject.activeSelf);
        // The preview sprite shown is the one whose index matches the active set.
        Assert.Same(puzzle.PreviewSprite[setIndex], puzzle.ViewImage.sprite);
    }

    [Fact]
    public void A_dragged_piece_glows_its_zone_white_and_another_red_and_returns_when_let_go()
    {
        var piece = Piece(0);
        var start = piece.transform.position;
        var data = Pointer(piece);
        ExecuteEvents.Execute(piece, data, ExecuteEvents.beginDragHandler);
        Assert.True(puzzle.Draging);
        data.position = new Vector2(10, 20);
        ExecuteEvents.Execute(piece, data, ExecuteEvents.dragHandler);
        // During a drag the piece follows the pointer position, with z set to 0.
        Assert.Equal(new Vector3(10, 20, 0), piece.transform.position);

        // The glow is the first child Image of a zone, shown while a dragged piece hovers over it.
        var own = Zone(piece).transform.GetChild(0).GetComponent<Image>();
        ExecuteEvents.Execute(Zone(piece).gameObject, data, ExecuteEvents.pointerEnterHandler);
        Assert.True(own.gameObject.activeSelf);
        Assert.Equal(Color.white, own.color);
        ExecuteEvents.Execute(Zone(piece).gameObject, data, ExecuteEvents.pointerExitHandler);
        Assert.False(own.gameObject.activeSelf);

        var other = Zone(Piece(1)).transform.GetChild(0).GetComponent<Image>();
        ExecuteEvents.Execute(Zone(Piece(1)).gameObject, data, ExecuteEvents.pointerEnterHandler);
        // Hovering over a zone that does not belong to the piece tints that zone's glow red.
        Assert.Equal(Color.red, other.color);

        // Letting go without a drop returns the piece to where it started and clears Draging.
        ExecuteEvents.Execute(piece, data, ExecuteEvents.endDragHandler);
        Assert.Equal(start, piece.transform.position);
        Assert.False(puzzle.Draging);
    }

    [Fact]
    public void Dropped_pieces_snap_into_place_and_the_last_completes_the_puzzle_before_it_counts()
    {
        var fired = new List<string>();
        puzzle.OnComplete.AddListener(() => fired.Add("complete"));
        puzzle.OnCorrect.AddListener(() => fired.Add("correct"));
        var extra = new GameObject("Extra").AddComponent<ConditionalTriggerEvents>();
        extra.Event = Event(() => fired.Add("extra"));
        puzzle.AddConditionalEvent(extra);

        // Piece 1 dropped on piece 0's zone fires nothing and stays draggable.
        Drop(Piece(1), Zone(Piece(0)));
        Assert.Empty(fired);
        Assert.True(Piece(1).GetComponent<Dragger>().enabled);

        for (int i = 0; i < 3; i++)
        {
            // A correct drop snaps the piece onto its zone and disables its Dragger.
            Drop(Piece(i), Zone(Piece(i)));
            Assert.Equal(Zone(Piece(i)).transform.position, Piece(i).transform.position);
            Assert.False(Piece(i).GetComponent<Dragger>().enabled);
        }
        // With three pieces, the last correct drop fires OnComplete and the added conditional
        // event before its own OnCorrect.
        Assert.Equal(new[] { "correct", "correct", "complete", "extra", "correct" }, fired);
        Assert.True(UIManager.Instance.ActivityCompletePanel.activeSelf);
    }
}
