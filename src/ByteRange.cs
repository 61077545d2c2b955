using System;
using System.Collections.Generic;
using System.Linq;

namespace Advanced_Patch_Conflict_Finder
{
	// An area of patched bytes, start and end inclusive, with the patches that write it.
	public class ByteRange : IComparable<ByteRange>
	{
		private readonly int start, end;

		public ByteRange(int start, int end)
		{
			this.start = start;
			this.end = end;
			FileNames = new List<string>();
		}

		public List<string> FileNames { get; private set; }

		public bool Contains(ByteRange other)
		{
			return other.start >= start && other.end <= end;
		}

		// The bytes both ranges share, or null when they share none.
		public ByteRange Intersect(ByteRange other)
		{
			if (other.start > end || other.end < start) return null;
			return Join(new ByteRange(Math.Max(start, other.start), Math.Min(end, other.end)), other);
		}

		// One range covering both, or null when they neither overlap nor touch.
		public ByteRange Union(ByteRange other)
		{
			if (other.start > end + 1 || other.end < start - 1) return null;
			return Join(new ByteRange(Math.Min(start, other.start), Math.Max(end, other.end)), other);
		}

		// The piece of this range below other, or the piece above it where none is below.
		public ByteRange SubtractLower(ByteRange other)
		{
			return other.start > start ? Piece(start, other.start - 1) : Piece(other.end + 1, end);
		}

		// The piece of this range above other, or the piece below it where none is above.
		public ByteRange SubtractUpper(ByteRange other)
		{
			return other.end < end ? Piece(other.end + 1, end) : Piece(start, other.start - 1);
		}

		private ByteRange Piece(int pieceStart, int pieceEnd)
		{
			ByteRange piece = new ByteRange(pieceStart, pieceEnd);
			piece.FileNames.AddRange(FileNames);
			return piece;
		}

		private ByteRange Join(ByteRange joined, ByteRange other)
		{
			joined.FileNames.AddRange(FileNames.Union(other.FileNames));
			return joined;
		}

		public int CompareTo(ByteRange other)
		{
			return start != other.start ? start.CompareTo(other.start) : end.CompareTo(other.end);
		}

		public override bool Equals(object obj)
		{
			ByteRange other = obj as ByteRange;
			return other != null && other.start == start && other.end == end;
		}

		public override int GetHashCode()
		{
			return start ^ (end << 8);
		}

		public override string ToString()
		{
			return String.Format("0x{0:X6} - 0x{1:X6}", start, end);
		}
	}
}
