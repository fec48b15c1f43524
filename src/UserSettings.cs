/*
 * Holds the user settings (display timing, five colors, the enabled message groups and three lists
 * of display items) and stores them as one file in the user's roaming application data folder
 * through DataContractSerializer. LoadSettings is the entry point: it reads that file, or builds
 * built-in defaults when the file is missing or cannot be read, and then sorts the three item
 * lists in place. Save writes the whole object back to the same path, and RemoveDisplayItem
 * deletes an item from the lists and saves at once. GetRandomizedListOfAllItem joins the lists of
 * the enabled groups and returns them shuffled as a stack.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Media;

namespace PerspectiveAdjustment
{
    /// <summary>
    /// Keeps the user settings
    /// </summary>
    [Serializable]
    public class UserSettings
    {
        /// <summary>
        /// Cached full path of the settings file. It is static, so every instance shares it, and
        /// SaveFileName fills it on first use. Static fields are not part of the serialized data.
        /// </summary>
        private static string _saveFileName;
        /// <summary>
        /// Because the class is marked serializable and has no data contract attributes,
        /// DataContractSerializer reads and writes its fields, not its public properties. That
        /// covers these private lists and the hidden backing fields of the auto-properties, so the
        /// lists get saved even though their properties have no setters.
        /// </summary>
        private List<MessageGroups> _messageGroupsToDisplay;
        /// <summary>
        /// Items of the BiblePassages group. It stays null until the property getter first runs or
        /// a loaded file supplies it.
        /// </summary>
        private List<DisplayItem> _biblePassages;
        /// <summary>
        /// Items of the BookExcerpts group, created on demand by its getter like the other lists.
        /// </summary>
        private List<DisplayItem> _bookExcerpts;
        /// <summary>
        /// Items of the Quotes group, created on demand by its getter like the other lists.
        /// </summary>
        private List<DisplayItem> _quotes;

        /// <summary>
        /// Path used by both LoadSettings and Save, so the two always read and write the same file.
        /// </summary>
        private static string SaveFileName
        {
            get
            {
                // The path is built only on the first access, and later calls return the cached
                // string.
                if (_saveFileName == null)
                {
                    // Joins the application data folder with a fixed file name, giving a path such
                    // as "<ApplicationData folder>\PerspectiveAdjustment.config".
                    _saveFileName = System.IO.Path.Combine(
                        Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                        "PerspectiveAdjustment.config");
                }
                return _saveFileName;
            }
        }

        /// <summary>
        /// Returns a ready-to-use settings object and never passes on a read failure. A missing
        /// file and an unreadable file both produce the built-in defaults, and either way the three
        /// item lists come back sorted.
        /// </summary>
        public static UserSettings LoadSettings()
        {
            // Every branch below assigns this before the sorting step uses it.
            UserSettings result = null;

            // On the first run there is no file yet, so defaults are built without attempting a
            // read.
            if (!File.Exists(SaveFileName))
                result = GetDefaultSettings();
            else
            {
                // The try block covers opening the file as well as deserializing it, so I/O errors
                // and malformed content are handled the same way.
                try
                {
                    // The using block closes the file before sorting begins, even if ReadObject
                    // throws.
                    using (FileStream stream = File.Open(SaveFileName, FileMode.Open))
                    {
                        // The serializer is created for the same root type that Save writes, so a
                        // file written by Save can be read back here.
                        DataContractSerializer serializer = new DataContractSerializer(typeof(UserSettings));
                        // ReadObject rebuilds the object from the stored fields without running a
                        // constructor. Any list field missing from the file therefore stays null
                        // until its lazy getter creates an empty list.
                        result = serializer.ReadObject(stream) as UserSettings;
                    }
                }
                catch (Exception)
                {
                    // Any exception falls back to defaults. The unreadable file stays on disk
                    // until the next Save replaces it.
                    result = GetDefaultSettings();
                }

            }

            // Sorting runs for loaded and default settings alike, so the lists have the same order
            // whichever source filled them. The getters guarantee a non-null list even when a
            // loaded file lacked one.
            SortItemList(result.BiblePassages);
            // Each list is sorted on its own, and the lists are never merged here.
            SortItemList(result.Quotes);
            // The order of these three calls does not matter, because each one touches only its
            // own list.
            SortItemList(result.BookExcerpts);

            // The caller receives the same list instances that were sorted, because sorting
            // replaced their contents and not the lists themselves.
            return result;
        }

        /// <summary>
        /// Sorts a list in place by Person and then by Book. The caller's list object is kept,
        /// which matters because the list properties have no setters and the settings object must
        /// keep pointing at the same list.
        /// </summary>
        private static void SortItemList(List<DisplayItem> list)
        {
            // LINQ OrderBy and ThenBy are stable sorts. Items with equal Person and Book values
            // keep their existing relative order, so two entries from the same source and title
            // stay in the sequence they were added in.
            List<DisplayItem> orderedList = list.OrderBy(d => d.Person).ThenBy(d => d.Book).ToList();
            // The sorted copy is fully built before the list is cleared. Clearing first would
            // leave nothing to sort.
            list.Clear();
            // Refills the same list object with the ordered items, so every existing reference to
            // it sees the new order.
            list.AddRange(orderedList);
        }

        /// <summary>
        /// Loads the default settings that will be used I no setting were saved
        /// </summary>
        /// <returns>A default instance of the UserSettings class</returns>
        private static UserSettings GetDefaultSettings()
        {
            // A fresh instance, so every list starts empty and StartWithWindows stays at its
            // default of false.
            UserSettings result = new UserSettings();
            // Default value for TimeToDisplayMessage.
            result.TimeToDisplayMessage = 15;
            // Default value for MinutesBetweenMesages.
            result.MinutesBetweenMesages = 30;
            // Colors are given as red, green and blue bytes. Assigning a Color to a
            // SerializableColor property relies on a conversion between the two types, so the
            // stored values are the converted ones.
            result.GradientStartColor = Color.FromRgb(0, 81, 255);
            result.GradientEndColor = Color.FromRgb(158, 213, 241);
            result.TitleColor = Color.FromRgb(165, 226, 232);
            // The message and source colors use named WPF colors instead of byte values.
            result.MessageColor = Colors.White;
            result.SourceColor = Colors.DarkBlue;

            // All three groups are enabled by default, so GetRandomizedListOfAllItem draws from
            // every list until the user changes this.
            result.MessageGroupsToDisplay.Add(MessageGroups.BiblePassages);
            result.MessageGroupsToDisplay.Add(MessageGroups.BookExcerpts);
            result.MessageGroupsToDisplay.Add(MessageGroups.Quotes);
            // These calls append to lists that are still empty at this point. They leave the items
            // in array order, and LoadSettings sorts them afterwards.
            result.LoadDefaultBiblePassages();
            result.LoadDefaultBookExcerpts();
            result.LoadDefaultQuotes();

            // The caller, LoadSettings, sorts the lists before handing the object on.
            return result;
        }

        /// <summary>
        /// Stored as a double, so fractional values survive a save and load cycle.
        /// GetDefaultSettings sets 15 for new settings.
        /// </summary>
        public double TimeToDisplayMessage { get; set; }

        /// <summary>
        /// Whole number. GetDefaultSettings sets 30 for new settings.
        /// </summary>
        public int MinutesBetweenMesages { get; set; }

        /// <summary>
        /// GetDefaultSettings never sets this, so new settings start with false.
        /// </summary>
        public bool StartWithWindows { get; set; }
        /// <summary>
        /// The five color properties use SerializableColor so that they can pass through the
        /// serializer. Their defaults come from GetDefaultSettings.
        /// </summary>
        public SerializableColor GradientStartColor { get; set; }
        public SerializableColor GradientEndColor { get; set; }
        public SerializableColor TitleColor { get; set; }
        public SerializableColor MessageColor { get; set; }
        public SerializableColor SourceColor { get; set; }

        /// <summary>
        /// Which groups GetRandomizedListOfAllItem draws from. There is no setter, so callers add
        /// or remove entries on the returned list.
        /// </summary>
        public List<MessageGroups> MessageGroupsToDisplay
        {
            // The getter creates an empty list when the field is null, which covers both new
            // instances and deserialized ones whose field was absent.
            get
            {
                // A null field means no list has been stored yet, so one is created here and
                // cached.
                if (_messageGroupsToDisplay == null)
                    _messageGroupsToDisplay = new List<MessageGroups>();
                // Returns the stored list itself, so changes made by callers are kept and saved.
                return _messageGroupsToDisplay;
            }
        }

        /// <summary>
        /// Get-only and lazily created. Callers change the list directly, and those changes go
        /// through Save because the field is serialized.
        /// </summary>
        public List<DisplayItem> BiblePassages
        {
            // The null check covers objects rebuilt by the serializer, which skips constructors
            // and field initializers.
            get
            {
                // Created only once and then reused, so every caller works on the same list.
                if (_biblePassages == null)
                    _biblePassages = new List<DisplayItem>();
                // Returns the live list, not a copy.
                return _biblePassages;
            }
        }
        /// <summary>
        /// Same lazy, get-only pattern as BiblePassages, for the book excerpt items.
        /// </summary>
        public List<DisplayItem> BookExcerpts
        {
            // Creates the list on first access if nothing was stored.
            get
            {
                // Once assigned, the same list is returned on every later call.
                if (_bookExcerpts == null)
                    _bookExcerpts = new List<DisplayItem>();
                // Returns the live list, so AddRange and Remove calls change the stored settings.
                return _bookExcerpts;
            }
        }
        /// <summary>
        /// Same lazy, get-only pattern as the other item lists, for the quote items.
        /// </summary>
        public List<DisplayItem> Quotes
        {
            // Creates the list on first access if nothing was stored.
            get
            {
                // Once assigned, the same list is returned on every later call.
                if (_quotes == null)
                    _quotes = new List<DisplayItem>();
                // Returns the live list, not a copy.
                return _quotes;
            }
        }

        /// <summary>
        /// Appends the built-in quote items to Quotes. It does not clear the list first, so calling
        /// it on a list that already has content would add the defaults a second time.
        /// GetDefaultSettings calls it on a fresh instance.
        /// </summary>
        private void LoadDefaultQuotes()
        {
            // Each quote passes null as the second constructor argument. During sorting all of
            // them have the same Book value, so they end up ordered by Person alone.
            DisplayItem[] items = new DisplayItem[]
            {
                new DisplayItem(
                    "Abraham Lincoln",
                    null,
                    @"Sir, my concern is not whether God is on our side; my greatest concern is to be on God's side, for God is always right."),
                new DisplayItem(
                    "Mother Teresa",
                    null,
                    @"We need to find God, and he cannot be found in noise and restlessness. God is the friend of silence. See how nature - trees, flowers, grass- grows in silence; see the stars, the moon and the sun, how they move in silence..."),
                new DisplayItem(
                    "Henry Ford",
                    null,
                    @"I believe God is managing affairs and that He doesn't need any advice from me. With God in charge, I believe everything will work out for the best in the end. So what is there to worry about."),
                new DisplayItem(
                    "Soren Kierkegaard",
                    null,
                    @"God creates out of nothing. Wonderful you say. Yes, to be sure, but he does what is still more wonderful: he makes saints out of sinners."),
                new DisplayItem(
                    "Charles Stanley",
                    null,
                    @"We are either in the process of resisting God's truth or in the process of being shaped and molded by his truth."),
                new DisplayItem(
                    "Garth Brooks",
                    null,
                    @"Some of God's greatest gifts are unanswered prayers."),
                new DisplayItem(
                    "Erma Bombeck",
                    null,
                    @"When I stand before God at the end of my life, I would hope that I would not have a single bit of talent left, and could say, 'I used everything you gave me'."),
                new DisplayItem(
                    "Albert Einstein",
                    null,
                    @"Before God we are all equally wise - and equally foolish."),
                new DisplayItem(
                    "C. S. Lewis",
                    null,
                    @"There are two kinds of people: those who say to God, 'Thy will be done,' and those to whom God says, 'All right, then, have it your way.'"),
                new DisplayItem(
                    "C. S. Lewis",
                    null,
                    @"God cannot give us a happiness and peace apart from Himself, because it is not there. There is no such thing."),
                new DisplayItem(
                    "Abraham Lincoln",
                    null,
                    @"Surely God would not have created such a being as man, with an ability to grasp the infinite, to exist only for a day! No, no, man was made for immortality."),
                new DisplayItem(
                    "Abraham Lincoln",
                    null,
                    @"Better to remain silent and be thought a fool than to speak out and remove all doubt."),
                new DisplayItem(
                    "George Washington",
                    null,
                    @"Associate with men of good quality if you esteem your own reputation; for it is better to be alone than in bad company."),
                new DisplayItem(
                    "George Washington",
                    null,
                    @"Let us with caution indulge the supposition that morality can be maintained without religion. Reason and experience both forbid us to expect that national morality can prevail in exclusion of religious principle."),
                new DisplayItem(
                    "George Washington",
                    null,
                    @"Let your heart feel for the afflictions and distress of everyone, and let your hand give in proportion to your purse."),
                new DisplayItem(
                    "Dwight Moody",
                    null,
                    @"Some day you will read in the papers that Dwight Moody is dead. …  Don’t you believe a word of it!  At that moment I shall be more alive than I am now."),
                new DisplayItem(
                    "Tim Kizziar",
                    null,
                    @"Our greatest fear as individuals and as a church should not be failure but of succeeding at things in life that don’t really matter.")

            };
            // AddRange goes through the lazy Quotes getter, so this works even when the field is
            // still null.
            Quotes.AddRange(items);
        }
        /// <summary>
        /// Appends the built-in book excerpt items to BookExcerpts without clearing the list first.
        /// GetDefaultSettings calls it on a fresh instance, so the list starts empty.
        /// </summary>
        private void LoadDefaultBookExcerpts()
        {
            // Every entry supplies all three constructor arguments, so sorting orders these by
            // Person first and then by Book.
            DisplayItem[] defaults = new DisplayItem[]
            {
                new DisplayItem(
                    "Rick Warren",
                    "The Purpose Driven Life",
                    "It's not about you. ... You were born by his purpose and for his purpose"),
                new DisplayItem(
                    "Francis Chan",
                    "Crazy Love: Overwhelmed by a Relentless God",
                    "Something is wrong when our lives make sense to unbelievers."),
                new DisplayItem(
                    "Francis Chan",
                    "Crazy Love: Overwhelmed by a Relentless God",
                    "The greatest good on this earth is God.  Period.  God’s one goal for us is Himself."),
                new DisplayItem(
                    "Francis Chan",
                    "Crazy Love: Overwhelmed by a Relentless God",
                    "Nothing should concern us more than our relationship with God; it’s about eternity, and nothing compares with that.  God is not someone who can be tacked on to our lives."),
                new DisplayItem(
                    "Francis Chan",
                    "Crazy Love: Overwhelmed by a Relentless God",
                    "We never grow closer to God when we just live life; it takes deliberate pursuit and attentiveness."),
                new DisplayItem(
                    "Francis Chan",
                    "Crazy Love: Overwhelmed by a Relentless God",
                    "It’s one thing to be repulsed at the acts of a Jeffrey Dahmer (and I am).  It’s another entirely to claim that I am superior (I’m not) or that he is beyond the grace of God (no one is)."),
                new DisplayItem(
                    "Francis Chan",
                    "Crazy Love: Overwhelmed by a Relentless God",
                    "Someone who sees grace as permission to sin has missed grace entirely."),
                new DisplayItem(
                    "Max Lucado",
                    "He Still Moves Stones",
                    "Faith is not the belief that God will do what you want. It is the belief that God will do what is right."),
                new DisplayItem(
                    "C.S. Lewis",
                    "Mere Christianity",
                    "A proud man is always looking down on things and people; and, of course, as long as you are looking down, you cannot see something that is above you."),
                new DisplayItem(
                    "Jerry Bridges",
                    "The Discipline of Grace",
                    "Each sin we commit reinforces the habit of sinning and makes it easier to give in to that temptation the next time we encounter it.  Paul wanted the Roman believers, and us today, to turn in the other direction and to develop habits of godly living."),
                new DisplayItem(
                    "Rick Warren",
                    "The Purpose Driven Life",
                    "In order to keep us from becoming too attached to earth, God allows us to feel a significant amount of discontent and dissatisfaction in life – longings that will never be fulfilled on this side of eternity.  We’re not completely happy here because we are not supposed to be!"),
                new DisplayItem(
                    "Richard Baxter",
                    "The Saints Everlasting Rest",
                    "A heart in heaven will be a most excellent preservative against temptations to sin. It will keep the heart well employed."),
                new DisplayItem(
                    "John MacArthur",
                    "The Glory of Heaven",
                    "We need to see that as Christians even now, what God is doing in our lives is designed to fit us for heaven – not merely acclimate us to life here on earth."),
                new DisplayItem(
                    "John MacArthur",
                    "The Glory of Heaven",
                    "Heaven is eternal.  Earth is temporal.  Those who fix all their affections on the fleeting things of this world are the real escapists, because they are vainly attempting to avoid facing eternity."),
                new DisplayItem(
                    "John MacArthur",
                    "The Glory of Heaven",
                    "If having such a deep relationship with your spouse here is so wonderful, imagine how glorious it will be to enjoy a perfect relationship with every human in the whole expanse of heaven – forever!"),
                new DisplayItem(
                    "J.I. Packer",
                    "Knowing God",
                    "The world becomes a strange, mad, painful place, and life in it a disappointing and unpleasant business, for those who do not know about God."),
                new DisplayItem(
                    "J.I. Packer",
                    "Knowing God",
                    "Judgment means that evil will be disposed of authoritatively, decisively, finally.  Judgment means that in the end God’s will will be perfectly done."),
                new DisplayItem(
                    "J.I. Packer",
                    "Knowing God",
                    "The essence of God’s action in wrath is to give men what they choose, in all its implications."),
                new DisplayItem(
                    "Vance Velbelio",
                    "Heaven: Harps Optional",
                    "Having an eternal perspective also helps us in our struggle against sin.  Putting any sinful desire up against the blessings of Heaven makes it much easier to resist."),
                new DisplayItem(
                    "Vance Velbelio",
                    "Heaven: Harps Optional",
                    "Heaven is our true home.  This earth is no more your home than was your mother’s womb.  We were no more designed to stay in the womb than we were to stay in this world.  Both are temporary places of preparation for something much better."),
                new DisplayItem(
                    "Vance Velbelio",
                    "Heaven: Harps Optional",
                    "If you are not looking forward to what you will be doing for eternity, it will lessen how much you value the sacrifice Jesus made for you."),
                new DisplayItem(
                    "Vance Velbelio",
                    "Heaven: Harps Optional",
                    "There are also several practical aspects to learning more about our eternal home.  Having a better perspective on the purpose of our lives helps us to handle difficult times better.  It helps us focus on what is truly important.  It also helps us to enjoy this life more fully."),
                new DisplayItem(
                    "Vance Velbelio",
                    "God's Favorite Liars, Adulterers, and Murderers",
                    "We are all deeply ashamed by choices we have made and things we have done.  Many of these things are worthy of the raunchiest tabloid.  These things bring pain and misery into our lives.  But even with that, if we love and trust God and turn from those things to God, then He will still love us and be able to use us in powerful ways."),
                new DisplayItem(
                    "Vance Velbelio",
                    "God's Favorite Liars, Adulterers, and Murderers",
                    "Jesus was the only perfect person, so all other people God uses are sinful and flawed."),
                new DisplayItem(
                    "Vance Velbelio",
                    "God's Favorite Liars, Adulterers, and Murderers",
                    "Their choices were driven from a desire to please Him.  These choices allowed God to use them for His purposes.  It was not the abilities of these people that enabled them to do such great things.")
            };
            // Goes through the lazy BookExcerpts getter, which creates the list if needed before
            // the items are appended.
            BookExcerpts.AddRange(defaults);
        }
        /// <summary>
        /// Appends the built-in passage items to BiblePassages without clearing the list first.
        /// GetDefaultSettings calls it on a fresh instance.
        /// </summary>
        private void LoadDefaultBiblePassages()
        {
            // Each entry passes null as the first argument, so all passages share the same Person
            // value and the sort in LoadSettings orders them by the Book value alone.
            DisplayItem[] items = new DisplayItem[]
            {
                new DisplayItem(null, "Ephesians 4:29 (NIV)",
                    "Do not let any unwholesome talk come out of your mouths, but only what is helpful for building others up according to their needs, that it may benefit those who listen."),
                new DisplayItem(null, "John 3:16 (NIV)", @"For God so loved the world that he gave his one and only Son, that whoever believes in him shall not perish but have eternal life."),
                new DisplayItem(null, "Jeremiah 29:11 (NIV)",
                    @"""For I know the plans I have for you,"" declares the LORD, ""plans to prosper you and not to harm you, plans to give you hope and a future."""),
                new DisplayItem(null, "Romans 8:28 (NIV)",
                    @"And we know that in all things God works for the good of those who love him, who have been called according to his purpose."),
                new DisplayItem(null, "Philippians 4:13 (NIV)", @"I can do everything through him who gives me strength."),
                new DisplayItem(null, "Genesis 1:1 (NIV)", @"In the beginning God created the heavens and the earth."),
                new DisplayItem(null, "Proverbs 3:5-6 (NIV)",
                    @"Trust in the LORD with all your heart and lean not on your own understanding; in all your ways acknowledge him, and he will make your paths straight."),
                new DisplayItem(null, "Romans 12:2 (NIV)",
                    @"Do not conform any longer to the pattern of this world, but be transformed by the renewing of your mind. Then you will be able to test and approve what God’s will is—his good, pleasing and perfect will."),
                new DisplayItem(null, "Philippians 4:6 (NIV)",
                    @"Do not be anxious about anything, but in everything, by prayer and petition, with thanksgiving, present your requests to God."),
                new DisplayItem(null, "Matthew 28:19 (NIV)",
                    @"Therefore go and make disciples of all nations, baptizing them in the name of the Father and of the Son and of the Holy Spirit."),
                new DisplayItem(null, "Ephesians 2:8 (NIV)", @"For it is by grace you have been saved, through faith—and this not from yourselves, it is the gift of God—"),
                new DisplayItem(null, "Galations 5:22-23 (NIV)",
                    @"But the fruit of the Spirit is love, joy, peace, patience, kindness, goodness, faithfulness, gentleness and self-control. Against such things there is no law."),
                new DisplayItem(null, "Romans 12:1 (NIV)",
                    @"Therefore, I urge you, brothers, in view of God’s mercy, to offer your bodies as living sacrifices, holy and pleasing to God—this is your spiritual act of worship."),
                new DisplayItem(null, "John 10:10 (NIV)",
                    @"The thief comes only to steal and kill and destroy; I have come that they may have life, and have it to the full."),
                new DisplayItem(null, "Galations 2:20 (NIV)",
                    @"I have been crucified with Christ and I no longer live, but Christ lives in me. The life I live in the body, I live by faith in the Son of God, who loved me and gave himself for me."),
                new DisplayItem(null, "1 John 1:9 (NIV)",
                    @"If we confess our sins, he is faithful and just and will forgive us our sins and purify us from all unrighteousness."),
                new DisplayItem(null, "Romans 3:23 (NIV)", @"for all have sinned and fall short of the glory of God,"),
                new DisplayItem(null, "John 14:6 (NIV)", @"Jesus answered, ""I am the way and the truth and the life. No one comes to the Father except through me."""),
                new DisplayItem(null, "Matthew 28:20 (NIV)",
                    @"and teaching them to obey everything I have commanded you. And surely I am with you always, to the very end of the age."),
                new DisplayItem(null, "Romans 5:8 (NIV)", @"But God demonstrates his own love for us in this: While we were still sinners, Christ died for us."),
                new DisplayItem(null, "Philippians 4:8 (NIV)",
                    @"Finally, brothers, whatever is true, whatever is noble, whatever is right, whatever is pure, whatever is lovely, whatever is admirable—if anything is excellent or praiseworthy—think about such things."),
                new DisplayItem(null, "Philippians 4:7 (NIV)",
                    @"And the peace of God, which transcends all understanding, will guard your hearts and your minds in Christ Jesus."),
                new DisplayItem(null, "Joshua 1:9 (NIV)",
                    @"Have I not commanded you? Be strong and courageous. Do not be terrified; do not be discouraged, for the LORD your God will be with you wherever you go."),
                new DisplayItem(null, "Isaiah 40:31 (NIV)",
                    @"but those who hope in the LORD will renew their strength. They will soar on wings like eagles; they will run and not grow weary, they will walk and not be faint."),
                new DisplayItem(null, "Ephesians 2:8-9 (NIV)",
                    @"For it is by grace you have been saved, through faith--and this not from yourselves, it is the gift of God--not by works, so that no one can boast."),
                new DisplayItem(null, "Romans 6:23 (NIV)",
                    @"For the wages of sin is death, but the gift of God is eternal life in Christ Jesus our Lord."),
                new DisplayItem(null, "Galations 5:22-23 (NIV)",
                    @"But the fruit of the Spirit is love, joy, peace, patience, kindness, goodness, faithfulness, gentleness and self-control. Against such things there is no law."),
                new DisplayItem(null, "Isaiah 53:5 (NIV)",
                    @"But he was pierced for our transgressions, he was crushed for our iniquities; the punishment that brought us peace was upon him, and by his wounds we are healed."),
                new DisplayItem(null, "1 Peter 3:15 (NIV)",
                    @"But in your hearts set apart Christ as Lord. Always be prepared to give an answer to everyone who asks you to give the reason for the hope that you have. But do this with gentleness and respect,"),
                new DisplayItem(null, "2 Timothy 3:16 (NIV)",
                    @"All Scripture is God-breathed and is useful for teaching, rebuking, correcting and training in righteousness,"),
                new DisplayItem(null, "Matthew 6:33 (NIV)",
                    @"But seek first his kingdom and his righteousness, and all these things will be given to you as well."),
                new DisplayItem(null, "Hebrews 12:2 (NIV)",
                    @"Let us fix our eyes on Jesus, the author and perfecter of our faith, who for the joy set before him endured the cross, scorning its shame, and sat down at the right hand of the throne of God."),
                new DisplayItem(null, "1 Peter 5:7 (NIV)", @"Cast all your anxiety on him because he cares for you."),
                new DisplayItem(null, "Ephesians 2:10 (NIV)",
                    @"For we are God’s workmanship, created in Christ Jesus to do good works, which God prepared in advance for us to do."),
                new DisplayItem(null, "1 Corinthians 10:13 (NIV)",
                    @"No temptation has seized you except what is common to man. And God is faithful; he will not let you be tempted beyond what you can bear. But when you are tempted, he will also provide a way out so that you can stand up under it."),
                new DisplayItem(null, "Matthew 11:28 (NIV)",
                    @"Come to me, all you who are weary and burdened, and I will give you rest."),
                new DisplayItem(null, "Hebrews 11:1 (NIV)",
                    @"Now faith is being sure of what we hope for and certain of what we do not see."),
                new DisplayItem(null, "2 Corinthians 5:17 (NIV)",
                    @"Therefore, if anyone is in Christ, he is a new creation; the old has gone, the new has come!"),
                new DisplayItem(null, "Hebrews 13:5 (NIV)",
                    @"Keep your lives free from the love of money and be content with what you have, because God has said, ""Never will I leave you; never will I forsake you."""),
                new DisplayItem(null, "2 Corinthians 12:9 (NIV)",
                    @"But he said to me, ""My grace is sufficient for you, for my power is made perfect in weakness."" Therefore I will boast all the more gladly about my weaknesses, so that Christ’s power may rest on me."),
                new DisplayItem(null, "Romans 10:9 (NIV)",
                    @"That if you confess with your mouth, ""Jesus is Lord,"" and believe in your heart that God raised him from the dead, you will be saved."),
                new DisplayItem(null, "Isaiah 41:10 (NIV)",
                    @"So do not fear, for I am with you; do not be dismayed, for I am your God. I will strengthen you and help you; I will uphold you with my righteous right hand."),
                new DisplayItem(null, "Genesis 1:26 (NIV)",
                    @"Then God said, ""Let us make man in our image, in our likeness, and let them rule over the fish of the sea and the birds of the air, over the livestock, over all the earth, and over all the creatures that move along the ground."""),
                new DisplayItem(null, "Matthew 11:29 (NIV)",
                    @"Take my yoke upon you and learn from me, for I am gentle and humble in heart, and you will find rest for your souls."),
                new DisplayItem(null, "John 16:33 (NIV)",
                    @"I have told you these things, so that in me you may have peace. In this world you will have trouble. But take heart! I have overcome the world."),
                new DisplayItem(null, "Acts 1:8 (NIV)",
                    @"But you will receive power when the Holy Spirit comes on you; and you will be my witnesses in Jerusalem, and in all Judea and Samaria, and to the ends of the earth."),
                new DisplayItem(null, "2 Timothy 1:7 (NIV)",
                    @"For God did not give us a spirit of timidity, but a spirit of power, of love and of self-discipline."),
                new DisplayItem(null, "Isaiah 53:4 (NIV)",
                    @"Surely he took up our infirmities and carried our sorrows, yet we considered him stricken by God, smitten by him, and afflicted."),
                new DisplayItem(null, "2 Corinthians 5:21 (NIV)",
                    @"God made him who had no sin to be sin for us, so that in him we might become the righteousness of God."),
                new DisplayItem(null, "Romans 15:13 (NIV)",
                    @"May the God of hope fill you with all joy and peace as you trust in him, so that you may overflow with hope by the power of the Holy Spirit."),
                new DisplayItem(null, "John 11:25 (NIV)",
                    @"Jesus said to her, ""I am the resurrection and the life. He who believes in me will live, even though he dies;"""),
                new DisplayItem(null, "Hebrews 11:6 (NIV)",
                    @"And without faith it is impossible to please God, because anyone who comes to him must believe that he exists and that he rewards those who earnestly seek him."),
                new DisplayItem(null, "John 5:24 (NIV)",
                    @"I tell you the truth, whoever hears my word and believes him who sent me has eternal life and will not be condemned; he has crossed over from death to life."),
                new DisplayItem(null, "James 1:2 (NIV)",
                    @"Consider it pure joy, my brothers, whenever you face trials of many kinds,"),
                new DisplayItem(null, "Isaiah 53:6 (NIV)",
                    @"We all, like sheep, have gone astray, each of us has turned to his own way; and the LORD has laid on him the iniquity of us all."),
                new DisplayItem(null, "Acts 2:38 (NIV)",
                    @"Peter replied, ""Repent and be baptized, every one of you, in the name of Jesus Christ for the forgiveness of your sins. And you will receive the gift of the Holy Spirit."""),
                new DisplayItem(null, "Ephesians 3:20-21 (NIV)",
                    @"Now to him who is able to do immeasurably more than all we ask or imagine, according to his power that is at work within us, to him be glory in the church and in Christ Jesus throughout all generations, for ever and ever! Amen"),
                new DisplayItem(null, "Matthew 11:30 (NIV)", @"For my yoke is easy and my burden is light."),
                new DisplayItem(null, "Genesis 1:27 (NIV)",
                    @"So God created man in his own image, in the image of God he created him; male and female he created them."),
                new DisplayItem(null, "Colossians 3:12 (NIV)",
                    @"Therefore, as God’s chosen people, holy and dearly loved, clothe yourselves with compassion, kindness, humility, gentleness and patience."),
                new DisplayItem(null, "Hebrews 12:1 (NIV)",
                    @"Therefore, since we are surrounded by such a great cloud of witnesses, let us throw off everything that hinders and the sin that so easily entangles, and let us run with perseverance the race marked out for us."),
                new DisplayItem(null, "James 5:16 (NIV)",
                    @"Therefore confess your sins to each other and pray for each other so that you may be healed. The prayer of a righteous man is powerful and effective."),
                new DisplayItem(null, "Acts 17:11 (NIV)",
                    @"Now the Bereans were of more noble character than the Thessalonians, for they received the message with great eagerness and examined the Scriptures every day to see if what Paul said was true."),
                new DisplayItem(null, "Philippians 4:19 (NIV)",
                    @"And my God will meet all your needs according to his glorious riches in Christ Jesus."),
                new DisplayItem(null, "John 1:1 (NIV)", @"In the beginning was the Word, and the Word was with God, and the Word was God."),
                new DisplayItem(null, "1 Corinthians 6:19 (NIV)",
                    @"Do you not know that your body is a temple of the Holy Spirit, who is in you, whom you have received from God? You are not your own;"),
                new DisplayItem(null, "1 John 3:16 (NIV)",
                    @"This is how we know what love is: Jesus Christ laid down his life for us. And we ought to lay down our lives for our brothers."),
                new DisplayItem(null, "Psalms 133:1 (NIV)",
                    @"How good and pleasant it is when brothers live together in unity!"),
                new DisplayItem(null, "John 14:27 (NIV)",
                    @"Peace I leave with you; my peace I give you. I do not give to you as the world gives. Do not let your hearts be troubled and do not be afraid."),
                new DisplayItem(null, "Hebrews 4:12 (NIV)",
                    @"For the word of God is living and active. Sharper than any double-edged sword, it penetrates even to dividing soul and spirit, joints and marrow; it judges the thoughts and attitudes of the heart."),
                new DisplayItem(null, "John 15:13 (NIV)",
                    @"Greater love has no one than this, that he lay down his life for his friends."),
                new DisplayItem(null, "Mic 6:8 (NIV)",
                    @"He has showed you, O man, what is good. And what does the LORD require of you? To act justly and to love mercy and to walk humbly with your God."),
                new DisplayItem(null, "Romans 10:17 (NIV)",
                    @"Consequently, faith comes from hearing the message, and the message is heard through the word of Christ."),
                new DisplayItem(null, "John 1:12 (NIV)",
                    @"Yet to all who received him, to those who believed in his name, he gave the right to become children of God"),
                new DisplayItem(null, "James 1:12 (NIV)",
                    @"Blessed is the man who perseveres under trial, because when he has stood the test, he will receive the crown of life that God has promised to those who love him."),
                new DisplayItem(null, "James 1:2-3 (NIV)",
                    @"Consider it pure joy, my brothers, whenever you face trials of many kinds, because you know that the testing of your faith develops perseverance."),
                new DisplayItem(null, "Romans 8:38-39 (NIV)",
                    @"For I am convinced that neither death nor life, neither angels nor demons, neither the present nor the future, nor any powers, neither height nor depth, nor anything else in all creation, will be able to separate us from the love of God that is in Christ Jesus our Lord."),
                new DisplayItem(null, "Romans 8:39 (NIV)",
                    @"neither height nor depth, nor anything else in all creation, will be able to separate us from the love of God that is in Christ Jesus our Lord."),
                new DisplayItem(null, "Hebrews 10:25 (NIV)",
                    @"Let us not give up meeting together, as some are in the habit of doing, but let us encourage one another—and all the more as you see the Day approaching."),
                new DisplayItem(null, "2 Peter 1:3 (NIV)",
                    @"His divine power has given us everything we need for life and godliness through our knowledge of him who called us by his own glory and goodness."),
                new DisplayItem(null, "Philippians 1:6 (NIV)",
                    @"being confident of this, that he who began a good work in you will carry it on to completion until the day of Christ Jesus."),
                new DisplayItem(null, "Hebrews 4:16 (NIV)",
                    @"Let us then approach the throne of grace with confidence, so that we may receive mercy and find grace to help us in our time of need."),
                new DisplayItem(null, "Psalms 37:4 (NIV)",
                    @"Delight yourself in the LORD and he will give you the desires of your heart."),
                new DisplayItem(null, "John 3:17 (NIV)",
                    @"For God did not send his Son into the world to condemn the world, but to save the world through him."),
                new DisplayItem(null, "Acts 4:12 (NIV)",
                    @"Salvation is found in no one else, for there is no other name under heaven given to men by which we must be saved."),
                new DisplayItem(null, "Isaiah 26:3 (NIV)",
                    @"You will keep in perfect peace him whose mind is steadfast, because he trusts in you."),
                new DisplayItem(null, "1 Peter 2:24 (NIV)",
                    @"He himself bore our sins in his body on the tree, so that we might die to sins and live for righteousness; by his wounds you have been healed."),
                new DisplayItem(null, "Joshua 1:8 (NIV)",
                    @"Do not let this Book of the Law depart from your mouth; meditate on it day and night, so that you may be careful to do everything written in it. Then you will be prosperous and successful."),
                new DisplayItem(null, "Matthew 28:18 (NIV)",
                    @"Then Jesus came to them and said, ""All authority in heaven and on earth has been given to me."""),
                new DisplayItem(null, "Colossians 3:23 (NIV)",
                    @"Whatever you do, work at it with all your heart, as working for the Lord, not for men,"),
                new DisplayItem(null, "Matthew 22:37 (NIV)",
                    @"Jesus replied: ‘Love the Lord your God with all your heart and with all your soul and with all your mind.’"),
                new DisplayItem(null, "Matthew 5:16 (NIV)",
                    @"In the same way, let your light shine before men, that they may see your good deeds and praise your Father in heaven."),
                new DisplayItem(null, "Isaiah 55:8 (NIV)",
                    @"""For my thoughts are not your thoughts, neither are your ways my ways,"" declares the LORD."),
                new DisplayItem(null, "Hebrews 4:15 (NIV)",
                    @"For we do not have a high priest who is unable to sympathize with our weaknesses, but we have one who has been tempted in every way, just as we are—yet was without sin."),
                new DisplayItem(null, "John 13:35 (NIV)",
                    @"By this all men will know that you are my disciples, if you love one another.")
            };
            // Appended in array order. The sorted order appears only after LoadSettings runs
            // SortItemList.
            BiblePassages.AddRange(items);
        }

        /// <summary>
        /// Randomly get a list of all the valid select display items
        /// </summary>
        /// <param name="rand">The Random object to use</param>
        /// <returns></returns>
        public Stack<DisplayItem> GetRandomizedListOfAllItem(Random rand)
        {
            // Items are gathered in a fixed group order (passages, then excerpts, then quotes),
            // but the shuffle below removes any effect of that order. An item held in more than
            // one list is added once per list.
            List<DisplayItem> wholeList = new List<DisplayItem>();
            // Contains checks membership only, so duplicate entries in MessageGroupsToDisplay do
            // not add a list twice.
            if (MessageGroupsToDisplay.Contains(MessageGroups.BiblePassages))
                wholeList.AddRange(BiblePassages);
            // A group left out of MessageGroupsToDisplay adds nothing, even if its list has items.
            if (MessageGroupsToDisplay.Contains(MessageGroups.BookExcerpts))
                wholeList.AddRange(BookExcerpts);
            // If no group is enabled, or every enabled list is empty, the result is an empty
            // stack.
            if (MessageGroupsToDisplay.Contains(MessageGroups.Quotes))
                wholeList.AddRange(Quotes);

            // The stack holds references to the same item objects as the settings lists. Only the
            // ordering is new.
            Stack<DisplayItem> result = new Stack<DisplayItem>();
            // Draws items without replacement: each pass picks a random remaining item, pushes it
            // and removes it from the working list, so the result is a random permutation. Each
            // RemoveAt shifts later elements, so the total cost grows with the square of the item
            // count.
            while (wholeList.Count > 1)
            {
                // Random.Next with a positive upper bound returns a value from zero up to one less
                // than that bound. With three items left, for example, it returns 0, 1 or 2.
                int ndx = rand.Next(wholeList.Count);
                // Pushing and removing stay together, so an item is never pushed twice.
                if (0 <= ndx && ndx < wholeList.Count)
                {
                    // Worked example: with [A, B, C], a draw of 1 pushes B, leaving [A, C]. A draw
                    // of 0 then pushes A, leaving [C], and the loop ends.
                    result.Push(wholeList[ndx]);
                    // Removing the chosen item keeps it out of later draws and shrinks the range
                    // for the next call to Next.
                    wholeList.RemoveAt(ndx);
                }
            }

            // The loop stops with exactly one item left, which is pushed here without a random
            // draw. In the example above this pushes C last.
            if (1 == wholeList.Count)
                result.Push(wholeList[0]);

            // Popping returns items in the reverse of the push order. In the example the caller
            // gets C, then A, then B.
            return result;
        }

        /// <summary>
        /// Writes the whole object, including lists and colors, to the settings file. Unlike
        /// LoadSettings it does not catch exceptions, so I/O or serialization errors reach the
        /// caller.
        /// </summary>
        public void Save()
        {
            // File.Create makes the file or truncates an existing one, so the previous contents
            // are replaced and never merged.
            using (FileStream stream = File.Create(SaveFileName))
            {
                // Uses the same root type as LoadSettings, so the next load can read what is
                // written here.
                DataContractSerializer serializer = new DataContractSerializer(typeof(UserSettings));
                // Serializes the fields of this instance, so any items a caller added to or
                // removed from the lists are included.
                serializer.WriteObject(stream, this);
            }
        }

        /// <summary>
        /// Deletes an item from all three lists and saves at once, so the removal persists without
        /// a separate call to Save.
        /// </summary>
        public void RemoveDisplayItem(DisplayItem itemToDisplay)
        {
            // List.Remove deletes only the first equal element in each list and does nothing when
            // the item is absent. Trying all three lists means the caller does not need to know
            // which group the item belongs to.
            _biblePassages.Remove(itemToDisplay);
            // If the same item object is in several lists, each list loses one copy.
            _quotes.Remove(itemToDisplay);
            // All three removals finish before saving, so the file is written only once per call.
            _bookExcerpts.Remove(itemToDisplay);
            // Writes the updated lists back to the settings file, and any exception from Save
            // reaches the caller.
            Save();
        }

    }
}
