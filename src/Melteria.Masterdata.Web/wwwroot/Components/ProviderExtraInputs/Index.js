// Renders a provider's extra inputs again into their widget, through the widget's refresh route.
var providerExtraInputs = {
    refresh: function (widget, providerId) {
        return fetch('/Widgets/ProviderExtraInputs?' + masterData.query({ providerId: providerId }), { credentials: 'same-origin' })
            .then(function (response) { return response.text(); })
            .then(function (html) { widget.outerHTML = html; });
    }
};
