// The browser's IANA time zone, such as America/Toronto
function getTimeZone() {
    return Intl.DateTimeFormat().resolvedOptions().timeZone;
}

function scrollToEnd(element) {
    element.scrollTop = element.scrollHeight;
}

function termsScrolledToEnd() {
    const block = document.querySelector(".terms-conditions-block");
    return block !== null && block.scrollTop + block.clientHeight >= block.scrollHeight - 1;
}

// Stand-ins for the ad-tracking events (a content view, an add to cart): no tracking service is reached from here.
function triggerViewContent() {
}

function triggerAddToCart() {
}
